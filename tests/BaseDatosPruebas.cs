/*
 * Checks the database layer against the fresh persistentDataPath that Escena provides. DBConn
 * copies the database file on first run, and the CRUD classes read levels, scene assets, faces and
 * audio from that copy. Bloqueados turns a world's levels into their locked flags in list order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PruebasBaseDatos : Escena
{
    static bool[] Bloqueados(int mundo) => new CRUDEscenarios().getLevelsMundo(mundo).Select(n => n.getBloqueado()).ToArray();

    [Fact]
    public void PrimeraEjecucionCopiaLaBaseYLaSiguienteConservaSusCambios()
    {
        new DBConn();
        // The copy lands in this test's own data folder under that file name.
        Assert.True(File.Exists(datos + "/CosquillasDB_V4_2.db"));

        new CRUDEscenarios().unlockLevel(3);
        new DBConn();
        // A second DBConn must keep the earlier unlock; level 3 is index 2 of world 1.
        Assert.False(Bloqueados(1)[2]);
    }

    [Fact]
    public void DesbloquearNivelLoAbreEnSuMundo()
    {
        // World 1 starts with only its first level open; unlocking level 2 opens index 1 and
        // leaves world 2 fully locked.
        Assert.Equal(new[] { false, true, true }, Bloqueados(1));
        new CRUDEscenarios().unlockLevel(2);
        Assert.Equal(new[] { false, false, true }, Bloqueados(1));
        Assert.Equal(new[] { true, true, true }, Bloqueados(2));
    }

    [Fact]
    public void RecursosDeEscenaSonFondoYLuegoSuelo()
    {
        // Order matters: the background path comes first, the floor path second.
        Assert.Equal(new[] { "Textures/Escenarios/Fondo2", "Textures/Escenarios/Suelo2" }, new CRUDEscenarios().getSceneAssetsById(2));
    }

    [Fact]
    public void CarasPositivasYNegativasNoSeMezclan()
    {
        string[] positivas = { "Textures/Caras/Cara_Positiva_01", "Textures/Caras/Cara_Positiva_02" };
        string[] negativas = { "Textures/Caras/Cara_Negativa_01", "Textures/Caras/Cara_Negativa_02" };
        CRUDFaces caras = new CRUDFaces();
        // Repeating 30 draws checks many random picks, since a single draw could match by chance.
        for (int i = 0; i < 30; i++)
        {
            Assert.Contains(caras.getRandomFacePositive(), positivas);
            Assert.Contains(caras.getRandomFaceNegative(), negativas);
        }
    }

    [Fact]
    public void ListaDeUnaVozTraeSoloSusAudiosDeEseTipo()
    {
        List<AudioClip> audios = new CRUDAudio().getAudioListNegativeNonVerbalById(2);
        // The null-conditional keeps a missing clip from throwing, so the failure shows a null
        // name instead.
        Assert.Equal(new[] { "Voz2_Neg_01" }, audios.Select(a => a?.name));
        // The list must hold the very object that Resources.Load returns for that path.
        Assert.Same(Resources.Load("Audio/NonVerbal/Voz2_Neg_01"), audios[0]);
    }
}
