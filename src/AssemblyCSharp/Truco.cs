/*
 * Holds one Truco: its idTruco, name and the paths of its model, BnW texture, color texture and
 * avatar. The constructor sets every value, the getters read them back, and printTruco writes them
 * all to the Unity console.
 */
using UnityEngine;
using System;

namespace AssemblyCSharp
{
    public class Truco
    {

        private int idTruco;
        private String name;
        private String pathModel;
        private String pathTextureBnW;
        private String pathTextureColor;
        private String pathAvatar;

        /// <summary>
        /// pathAvatar is assigned before the texture paths, but each field still takes its own
        /// argument, so the order callers must follow is the signature's: id, name, model, BnW
        /// texture, color texture, avatar.
        /// </summary>
        public Truco(int idTruco, String name, String pathModel, String pathTextureBnW, String pathTextureColor,String pathAvatar)
        {
            this.idTruco = idTruco;
            this.name = name;
            this.pathModel = pathModel;
            this.pathAvatar = pathAvatar;
            this.pathTextureBnW = pathTextureBnW;
            this.pathTextureColor = pathTextureColor;
        }

        ///
        /// Imprime el objeto
        ///
        public void printTruco()
        {
            // Fields are logged in declaration order, separated by " - "; a null string field
            // shows as empty text, because string concatenation treats null as empty.
            Debug.Log("FROMTRUCO_THIS:  " + this.idTruco + " - " + this.name + " - "+ this.pathModel + " - " + this.pathTextureBnW + " - " + this.pathTextureColor + " - " +this.pathAvatar);
        }

        //////////////////////////////////////
        //CREACIÓN DE GETTERS
        //////////////////////////////////////
        public int getIdTruco()
        {
            return this.idTruco;
        }
        public String getName()
        {
            return this.name;
        }
        public String getPathModel()
        {
            return this.pathModel;
        }
        public String getPathTextureBnW()
        {
            return this.pathTextureBnW;
        }
        public String getPathTextureColor()
        {
            return this.pathTextureColor;
        }
        public String getPathAvatar()
        {
            return this.pathAvatar;
        }
    }
}
