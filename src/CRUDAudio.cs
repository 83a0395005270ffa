/*
 * Reads voices and their audio clips from the database. Each method opens its own DBConn and
 * closes it before returning. getRandomIDVoz returns 0 when the voces table has no rows. The four
 * public list methods pass flag pairs to getAudioList, which loads each row's path from Resources
 * in id order.
 */
using System.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Consultas de las voces y sus audios.
/// </summary>
public class CRUDAudio
{
    // Devuelve el id de una voz al azar
    public int getRandomIDVoz()
    {
        int idVoz = 0;
        DBConn db = new DBConn();
        db.openConnection();
        IDataReader reader = db.executeSelect("SELECT id FROM voces ORDER BY RANDOM() LIMIT 1");
        if (reader.Read())
        {
            idVoz = reader.GetInt32(0);
        }
        reader.Close();
        db.closeConnection();
        return idVoz;
    }

    public List<AudioClip> getAudioListPositiveVerbalById(int idVoz)
    {
        // Flags are (positivo, verbal): 1,1 here, then 0,1, then 1,0, then 0,0 for the three
        // methods below.
        return getAudioList(idVoz, 1, 1);
    }

    public List<AudioClip> getAudioListNegativeVerbalById(int idVoz)
    {
        return getAudioList(idVoz, 0, 1);
    }

    public List<AudioClip> getAudioListPositiveNonVerbalById(int idVoz)
    {
        return getAudioList(idVoz, 1, 0);
    }

    public List<AudioClip> getAudioListNegativeNonVerbalById(int idVoz)
    {
        return getAudioList(idVoz, 0, 0);
    }

    // Carga los audios de la voz del tipo indicado (1 si, 0 no)
    private List<AudioClip> getAudioList(int idVoz, int positivo, int verbal)
    {
        List<AudioClip> lista = new List<AudioClip>();
        DBConn db = new DBConn();
        db.openConnection();
        IDataReader reader = db.executeSelect("SELECT ruta FROM audios WHERE id_voz = @p0 AND positivo = @p1 AND verbal = @p2 ORDER BY id", idVoz, positivo, verbal);
        while (reader.Read())
        {
            // The "as" cast adds null when a path is missing or holds no AudioClip, so the list
            // can contain nulls.
            lista.Add(Resources.Load(reader.GetString(0)) as AudioClip);
        }
        reader.Close();
        db.closeConnection();
        return lista;
    }
}
