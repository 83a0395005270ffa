/*
 * Carries the data of one level: idEscenario, name, descripcion, the URLEscenario and
 * URLEscenarioBloqueado strings, the idMundo and urlTextureMundo of its world, and the bloqueado
 * flag. Every value comes in through the constructor and is afterwards only read back through
 * getters.
 */
using UnityEngine;
using System;

namespace AssemblyCSharp
{
    public class Level
    {
        // Atributos
        private int idEscenario;
        private String name;
        private String descripcion;
        private String URLEscenario;
        private String URLEscenarioBloqueado;
        private int idMundo;
        private String urlTextureMundo;
        private bool bloqueado;


        /// <summary>
        /// The eight arguments are stored as given, with no checks, so null strings or any int are
        /// kept and returned unchanged; callers must keep this exact order, since the two URL
        /// strings and the two int ids share a type and a swap would still compile.
        /// </summary>
        public Level(int idEscenario, String name, String descripcion, String URLEscenario, String URLEscenarioBloqueado, int idMundo, String urlTextureMundo, bool bloqueado)
        {
            this.idEscenario = idEscenario;
            this.name = name;
            this.descripcion = descripcion;
            this.URLEscenario = URLEscenario;
            this.URLEscenarioBloqueado = URLEscenarioBloqueado;
            this.idMundo = idMundo;
            this.urlTextureMundo = urlTextureMundo;
            this.bloqueado = bloqueado;
        }

        //Getters
        public int getIdEscenario()
        {
            return this.idEscenario;
        }
        public String getName()
        {
            return this.name;
        }
        public String getDescripcion()
        {
            return this.descripcion;
        }
        public String getURLEscenario()
        {
            return this.URLEscenario;
        }
        public String getURLEscenarioBloqueado()
        {
            return this.URLEscenarioBloqueado;
        }
        public int getIdMundo()
        {
            return this.idMundo;
        }
        public String getUrlTextureMundo()
        {
            return this.urlTextureMundo;
        }
        public bool getBloqueado()
        {
            return this.bloqueado;
        }
    }
}
