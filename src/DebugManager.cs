/*
 * Keeps one shared, lazily created list of debug messages that other classes append to and DebugUI
 * shows on screen.
 */
using System;
using System.Collections.Generic;

public class DebugManager
{
    private static DebugManager instancia;

    public List<String> listaMensajes = new List<string>();

    
    ///
    /// retorna la instancia de debug unica
    ///
    public static DebugManager GetInstancia()
    {
        if (DebugManager.instancia == null)
        {
            instancia = new DebugManager();
        }

        return instancia;
    }

    public void AddMensaje(String mensaje)
    {
        // Duplicates are dropped, so repeated "opened!" messages leave one entry.
        if (!this.listaMensajes.Contains(mensaje))
        {
            this.listaMensajes.Add(mensaje);
        }
    }
}
