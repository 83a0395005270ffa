/*
 * Wraps one SQLite connection to a database file kept in the app's persistent data folder. The
 * constructor makes sure that file exists, copying it on first run from the database packaged
 * inside the Android app, and never replaces an existing copy. Callers then open the connection,
 * run selects, inserts and updates through the shared dbconn field, and close it, so
 * openConnection must come before any query method. Progress is reported as DebugManager messages.
 */
using Mono.Data.Sqlite;
using System;
using System.Data;
using System.IO;
using UnityEngine;

public class DBConn
{
    private IDbConnection dbconn;
    private String URLConn = String.Empty;

    public DBConn()
    {
        DebugManager.GetInstancia().AddMensaje("iniciando debug");

        // The file name is fixed, so the copy written here is found again on later runs, and the
        // packaged database is read only while this file is missing.
        URLConn = Application.persistentDataPath + "/CosquillasDB_V4_2.db";

        //Check if database file exists inside the directory
        if (!File.Exists(URLConn))
        {
            Debug.LogWarning("File \"" + URLConn + "\" does not exist. Attempting to create from \"" + Application.dataPath + "!/assets/CosquillasDB_V4_2.db");
            //Create a point or path for the location of the sqlite file on android.
            var database = "jar:file://" + Application.dataPath + "!/assets/CosquillasDB_V4_2.db";
            DebugManager.GetInstancia().AddMensaje("path2:" + database);
            //Put the file on this path
            var loadDb = new WWW(database);
            // Spins until the WWW request finishes, blocking the calling thread, so the bytes are
            // complete before being written to disk.
            while (!loadDb.isDone) { }
            File.WriteAllBytes(URLConn, loadDb.bytes);
        }
        DebugManager.GetInstancia().AddMensaje("URLConn:" + URLConn);
    }

    private void cargarDatabase()
    {
        try
        {
            if (!File.Exists(URLConn))
            {
                DebugManager.GetInstancia().AddMensaje("db no existe");

                String path = Application.streamingAssetsPath + "/StreamingAssets/cosquillasDB_V4_2.db";

                DebugManager.GetInstancia().AddMensaje("cargando path:" + path);

                var loadDb = new WWW(path);

                DebugManager.GetInstancia().AddMensaje("while.isdone");

                //  WAIT...
                int i = 0;
                while (!loadDb.isDone)
                {
                    i++;
                }
                DebugManager.GetInstancia().AddMensaje("while finalizado!"+i);

                DebugManager.GetInstancia().AddMensaje("create...");

                DebugManager.GetInstancia().AddMensaje("write...");

                File.WriteAllBytes(URLConn, loadDb.bytes);

                DebugManager.GetInstancia().AddMensaje("writefiles finalizado!");
            }
            else
            {
                DebugManager.GetInstancia().AddMensaje("db existe!!");
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    // Se usa para abrir la conexion
    public void openConnection()
    {

        DebugManager.GetInstancia().AddMensaje("openAt:" + URLConn);
        // The connection string points at the copied file in the persistent data folder.
        dbconn = new SqliteConnection("URI=file:" + URLConn);
        dbconn.Open();
        DebugManager.GetInstancia().AddMensaje("opened!");
    }

    // Se usa para cerrar la conexion
    public void closeConnection()
    {
        // After dbconn is set to null, any query method or a second close throws a
        // NullReferenceException until openConnection runs again.
        dbconn.Close();
        dbconn = null;
    }

    // Enlaza los valores como parametros @p0, @p1, ...
    private void agregarParametros(IDbCommand cmnd, object[] valores)
    {
        // Values bind by position: with "UPDATE t SET x = @p0 WHERE id = @p1" and values (7, 2), x
        // becomes 7 on row 2. With no values the loop adds nothing.
        for (int i = 0; i < valores.Length; i++)
        {
            IDbDataParameter parametro = cmnd.CreateParameter();
            parametro.ParameterName = "@p" + i;
            parametro.Value = valores[i];
            cmnd.Parameters.Add(parametro);
        }
    }

    // Realiza los Selects 
    public IDataReader executeSelect(String query, params object[] valores)
    {
        // The reader is returned still open and tied to dbconn, so the caller must read and close
        // it before calling closeConnection; only the command is disposed here.
        IDbCommand cmnd_read = dbconn.CreateCommand();
        IDataReader reader;

        cmnd_read.CommandText = query;
        agregarParametros(cmnd_read, valores);

        reader = cmnd_read.ExecuteReader();

        cmnd_read.Dispose();
        cmnd_read = null;

        return reader;
    }

    // Realiza los Insert
    public void makeInsert(String query)
    {
        // Runs the query text exactly as given, binding no parameters.
        IDbCommand cmnd_read = dbconn.CreateCommand();

        cmnd_read.CommandText = query;
        cmnd_read.ExecuteNonQuery();

        cmnd_read.Dispose();
        cmnd_read = null;

    }

    // Realiza los actualizar
    public void makeUpdate(String query, params object[] valores)
    {
        IDbCommand cmnd_read = dbconn.CreateCommand();

        cmnd_read.CommandText = query;
        agregarParametros(cmnd_read, valores);
        cmnd_read.ExecuteNonQuery();

        cmnd_read.Dispose();
        cmnd_read = null;
    }

    public void AbreDB()
    {
        openConnection();

        IDbCommand cmnd_read = dbconn.CreateCommand();
        IDataReader reader;
        String query = "SELECT id,name FROM users";
        cmnd_read.CommandText = query;
        reader = cmnd_read.ExecuteReader();
        while (reader.Read())
        {
            // Resultados
        }
        reader.Close();
        reader = null;
        cmnd_read.Dispose();
        cmnd_read = null;
        closeConnection();
    }
}
