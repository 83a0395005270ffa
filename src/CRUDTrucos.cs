using System.Data;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Consultas de los personajes (trucos).
/// </summary>
public class CRUDTrucos
{
    // Devuelve el truco con ese id, o null si no existe
    public Truco getTrucoByID(int idTruco)
    {
        Truco truco = null;
        DBConn db = new DBConn();
        db.openConnection();
        IDataReader reader = db.executeSelect("SELECT id, nombre, modelo, textura_bn, textura_color, avatar FROM trucos WHERE id = @p0", idTruco);
        if (reader.Read())
        {
            truco = leerTruco(reader);
        }
        reader.Close();
        db.closeConnection();
        return truco;
    }

    // Devuelve un truco al azar
    public Truco getTrucoRandom()
    {
        Truco truco = null;
        DBConn db = new DBConn();
        db.openConnection();
        IDataReader reader = db.executeSelect("SELECT id, nombre, modelo, textura_bn, textura_color, avatar FROM trucos ORDER BY RANDOM() LIMIT 1");
        if (reader.Read())
        {
            truco = leerTruco(reader);
        }
        reader.Close();
        db.closeConnection();
        return truco;
    }

    // Devuelve todos los trucos
    public List<Truco> getAllTrucos()
    {
        List<Truco> lista = new List<Truco>();
        DBConn db = new DBConn();
        db.openConnection();
        IDataReader reader = db.executeSelect("SELECT id, nombre, modelo, textura_bn, textura_color, avatar FROM trucos ORDER BY id");
        while (reader.Read())
        {
            lista.Add(leerTruco(reader));
        }
        reader.Close();
        db.closeConnection();
        return lista;
    }

    // Devuelve los trucos desbloqueados
    public List<Truco> getAllUnlockedCharacters()
    {
        List<Truco> lista = new List<Truco>();
        DBConn db = new DBConn();
        db.openConnection();
        IDataReader reader = db.executeSelect("SELECT id, nombre, modelo, textura_bn, textura_color, avatar FROM trucos WHERE bloqueado = @p0 ORDER BY id", 0);
        while (reader.Read())
        {
            lista.Add(leerTruco(reader));
        }
        reader.Close();
        db.closeConnection();
        return lista;
    }

    // Devuelve los trucos de un usuario
    public List<Truco> getAllTrucosByUser(int idUser)
    {
        List<Truco> lista = new List<Truco>();
        DBConn db = new DBConn();
        db.openConnection();
        IDataReader reader = db.executeSelect("SELECT t.id, t.nombre, t.modelo, t.textura_bn, t.textura_color, t.avatar FROM trucos t JOIN usuarios_trucos ut ON ut.id_truco = t.id WHERE ut.id_usuario = @p0 ORDER BY t.id", idUser);
        while (reader.Read())
        {
            lista.Add(leerTruco(reader));
        }
        reader.Close();
        db.closeConnection();
        return lista;
    }

    // Crea un truco con la fila actual del reader
    private Truco leerTruco(IDataReader reader)
    {
        return new Truco(reader.GetInt32(0), reader.GetString(1), reader.GetString(2), reader.GetString(3), reader.GetString(4), reader.GetString(5));
    }
}
