using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// El estado del motor es estatico: las pruebas corren de a una
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base de las pruebas: un mundo vacio, la tabla de escenas del anfitrion y un persistentDataPath
/// nuevo, como en la primera ejecucion.
/// </summary>
public abstract class Escena : IDisposable
{
    protected readonly string datos = Path.Combine(Path.GetTempPath(), "colorear-" + Guid.NewGuid());

    protected Escena()
    {
        Engine.Reset();
        Application.persistentDataPath = datos;
        Escenas.Registrar();
    }

    protected static void Abrir(string escena) => SceneManager.Load(escena, LoadSceneMode.Single);

    protected static void Esperar(float segundos)
    {
        for (int i = 0; i < Math.Round(segundos * 30); i++) Escenas.Cuadro();
    }

    protected static T Buscar<T>(string objeto) => GameObject.Find(objeto).GetComponent<T>();

    protected static void Tocar(float x, float y, TouchPhase fase)
    {
        Input.SetTouches(new Touch { position = new Vector2(x, y), phase = fase });
        Escenas.Cuadro();
        Input.SetTouches();
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(datos)) Directory.Delete(datos, true);
    }
}
