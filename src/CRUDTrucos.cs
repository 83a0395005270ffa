using System;
using System.Data;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Consultas de los personajes (trucos).
/// </summary>
public class CRUDTrucos
{
    private const String CAMPOS = "SELECT t.id, t.nombre, t.modelo, t.textura_bn, t.textura_color, t.avatar FROM trucos t ";

    // Devuelve el truco con ese id, o null si no existe
    public Truco getTrucoByID(int idTruco)
    {
        List<Truco> lista = listarTrucos(CAMPOS + "WHERE t.id = @p0", idTruco);
        return lista.Count > 0 ? lista[0] : null;
    }

    // Devuelve un truco al azar
    public Truco getTrucoRandom()
    {
        List<Truco> lista = listarTrucos(CAMPOS + "ORDER BY RANDOM() LIMIT 1");
        return lista.Count > 0 ? lista[0] : null;
    }

    // Devuelve todos los trucos
    public List<Truco> getAllTrucos()
    {
        return listarTrucos(CAMPOS + "ORDER BY t.id");
    }

    // Devuelve los trucos desbloqueados
    public List<Truco> getAllUnlockedCharacters()
    {
        return listarTrucos(CAMPOS + "WHERE t.bloqueado = @p0 ORDER BY t.id", 0);
    }

    // Devuelve los trucos de un usuario
    public List<Truco> getAllTrucosByUser(int idUser)
    {
        return listarTrucos(CAMPOS + "JOIN usuarios_trucos ut ON ut.id_truco = t.id WHERE ut.id_usuario = @p0 ORDER BY t.id", idUser);
    }

    // Ejecuta la consulta y crea un truco por fila
    private List<Truco> listarTrucos(String query, params object[] valores)
    {
        List<Truco> lista = new List<Truco>();
        DBConn db = new DBConn();
        db.openConnection();
        IDataReader reader = db.executeSelect(query, valores);
        while (reader.Read())
        {
            lista.Add(new Truco(reader.GetInt32(0), reader.GetString(1), reader.GetString(2), reader.GetString(3), reader.GetString(4), reader.GetString(5)));
        }
        reader.Close();
        db.closeConnection();
        return lista;
    }
}
