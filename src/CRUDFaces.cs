using System;
using System.Data;

/// <summary>
/// Consultas de las caras (hojas de sprites).
/// </summary>
public class CRUDFaces
{
    // Devuelve la ruta de una cara positiva al azar
    public string getRandomFacePositive()
    {
        return getRandomFace(1);
    }

    // Devuelve la ruta de una cara negativa al azar
    public string getRandomFaceNegative()
    {
        return getRandomFace(0);
    }

    // Devuelve la ruta de una cara al azar del tipo indicado (1 positiva, 0 negativa)
    private string getRandomFace(int positiva)
    {
        String ruta = null;
        DBConn db = new DBConn();
        db.openConnection();
        IDataReader reader = db.executeSelect("SELECT ruta FROM caras WHERE positiva = @p0 ORDER BY RANDOM() LIMIT 1", positiva);
        if (reader.Read())
        {
            ruta = reader.GetString(0);
        }
        reader.Close();
        db.closeConnection();
        return ruta;
    }
}
