/*
 * Reads worlds and their scenarios from the database, and unlocks a scenario. Each method opens a
 * new DBConn and closes it before returning. Queries take their values as @p0, @p1 parameters in
 * argument order.
 */
using System;
using System.Data;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Consultas de los mundos y sus escenarios (niveles).
/// </summary>
public class CRUDEscenarios
{
    // Devuelve los niveles de un mundo ordenados por id, con la textura del mundo
    public List<Level> getLevelsMundo(int idMundo)
    {
        List<Level> lista = new List<Level>();
        DBConn db = new DBConn();
        db.openConnection();
        IDataReader reader = db.executeSelect("SELECT e.id, e.nombre, e.descripcion, e.sprite, e.sprite_bloqueado, e.id_mundo, m.textura, e.bloqueado FROM escenarios e JOIN mundos m ON m.id = e.id_mundo WHERE e.id_mundo = @p0 ORDER BY e.id", idMundo);
        while (reader.Read())
        {
            // Column 7 becomes a bool: only a stored 1 means locked. The world's texture comes
            // from the join, so a scenario whose world row is missing is left out.
            lista.Add(new Level(reader.GetInt32(0), reader.GetString(1), reader.GetString(2), reader.GetString(3), reader.GetString(4), reader.GetInt32(5), reader.GetString(6), reader.GetInt32(7) == 1));
        }
        reader.Close();
        db.closeConnection();
        return lista;
    }

    // Devuelve el numero de mundos
    public int getCountMundos()
    {
        // Stays 0 when the query gives no row.
        int total = 0;
        DBConn db = new DBConn();
        db.openConnection();
        IDataReader reader = db.executeSelect("SELECT COUNT(*) FROM mundos");
        if (reader.Read())
        {
            total = reader.GetInt32(0);
        }
        reader.Close();
        db.closeConnection();
        return total;
    }

    // Devuelve las texturas del escenario: 0 fondo, 1 suelo
    public List<String> getSceneAssetsById(int idEscenario)
    {
        List<String> lista = new List<String>();
        DBConn db = new DBConn();
        db.openConnection();
        IDataReader reader = db.executeSelect("SELECT textura_fondo, textura_suelo FROM escenarios WHERE id = @p0", idEscenario);
        // An unknown id gives an empty list. Otherwise index 0 holds the background texture and
        // index 1 the floor texture.
        if (reader.Read())
        {
            lista.Add(reader.GetString(0));
            lista.Add(reader.GetString(1));
        }
        reader.Close();
        db.closeConnection();
        return lista;
    }

    // Desbloquea un escenario
    public void unlockLevel(int idEscenario)
    {
        DBConn db = new DBConn();
        db.openConnection();
        // @p0 is 0 (unlocked) and @p1 is the scenario id. An unknown id changes no row.
        db.makeUpdate("UPDATE escenarios SET bloqueado = @p0 WHERE id = @p1", 0, idEscenario);
        db.closeConnection();
    }
}
