/*
 * Animates a face on this object's material by moving the _SpriteCara texture offset across an 8×8
 * sprite sheet. Start finds the matching LienzoContainer as entry ID_TRUCO-1 of LienzoManager's
 * list. An idle coroutine plays random negative ranges, and procesoVerificarToque polls the
 * container's pintando flag each frame. It swaps to the painted loop with the positive texture
 * while the player paints and back once they stop. When estadoGameplay becomes 1, Update shows the
 * positive texture and stops every coroutine, leaving the face on its last cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteCara : MonoBehaviour
{
    //vars

    private Vector2 offsetInicial;

    private float x;
    private float y;
    public int opcionCara;
    //1 = happy
    //2 = neutral
    //3 = sad
    //4 = espectador

    public int cantidadRepeticion;

    /// <summary>
    /// While true the animation loops wait frame by frame without advancing a cell.
    /// </summary>
    public bool juegoPausado;

    List<POJOcara> listadoCarasNegativas;

    private Coroutine rutinaDefecto;
    /// <summary>
    /// True while procesoSprite2 is the running animation, false while procesoSpritePintado is.
    /// </summary>
    private bool rutinaDefectoActiva;

    //caras
    private POJOcara pojoCaraPintado;
    private POJOcara pojoCaraGanar;

    private Texture faceTexturePositive;
    private Texture faceTextureNegative;

    public int ID_TRUCO;

    private LienzoContainer lienzoContainer;

    void Start()
    {
        juegoPausado = false;
        // ID_TRUCO is 1-based, so the manager's list must already hold at least ID_TRUCO
        // containers.
        lienzoContainer = GameObject.Find("SCRIPT_MANAGER").GetComponent<LienzoManager>().listaLienzoContainer[ID_TRUCO-1].GetComponent<LienzoContainer>();
        offsetInicial = new Vector2(-0.235f,0.4f);
        x = 8;
        y = 8;

        cargarSpriteCara();
        // Overrides any inspector value: each random range plays three full passes before another
        // is picked.
        cantidadRepeticion = 3;

        rutinaDefectoActiva = true;
        rutinaDefecto = StartCoroutine(procesoSprite2());
        StartCoroutine(procesoVerificarToque());
    }

    IEnumerator procesoVerificarToque()
    {
        while (true)
        {
            // Painting started while idle: the idle loop is stopped and the painted loop takes its
            // place.
            if ((lienzoContainer.pintando && rutinaDefectoActiva) && (rutinaDefectoActiva))
            {
                StopCoroutine(rutinaDefecto);
                rutinaDefectoActiva = false;
                rutinaDefecto = StartCoroutine(procesoSpritePintado());
            }


            // Painting stopped while the painted loop runs: the idle loop is restarted.
            if (!lienzoContainer.pintando && !rutinaDefectoActiva)
            {
                StopCoroutine(rutinaDefecto);
                rutinaDefecto = StartCoroutine(procesoSprite2());
                rutinaDefectoActiva = true;
            }

            yield return false;
        }

    }
    IEnumerator procesoSpritePintado()
    {
        // Outside state 0 the painted loop ends at once and the face stays where it was.
        if (lienzoContainer.estadoGameplay != 0)
        {
            yield return true;
            yield break;
        }
        GetComponent<Renderer>().material.SetTexture("_SpriteCara", faceTexturePositive);
        POJOcara pojoCara = pojoCaraPintado;
        float lapso = 1 / pojoCara.cara_por_segundo;
        int totalCaras = pojoCara.pos_final - pojoCara.pos_inicial;
        int contador = 0;
        while (true)
        {
            while (juegoPausado)
                yield return false;
            // Cell index is pos_inicial - 1 + contador: pojoCaraPintado (61, 64) gives totalCaras
            // 3 and cycles cells 60 to 63, one every 0.1 s.
            Vector2 nuevoOffset = offsetInicial + getCara(contador + pojoCara.pos_inicial - 1);
            GetComponent<Renderer>().material.SetTextureOffset("_SpriteCara", nuevoOffset);
            contador++;
            if (contador > totalCaras)
            {
                contador = 0;
            }
            yield return new WaitForSeconds(lapso);
        }
    }
    IEnumerator procesoSprite2()
    {
        GetComponent<Renderer>().material.SetTexture("_SpriteCara",faceTextureNegative);

        if(lienzoContainer.estadoGameplay == 1)
        {
            GetComponent<Renderer>().material.SetTexture("_SpriteCara", faceTexturePositive);
            StopAllCoroutines();
        }
        // se reinicia este while cada vez que se requiera cambiarr el sprite
        while (true)
        {
            POJOcara pojoCara = getPOJOCaraRandom();
            // Starts at 1 and rises after each full pass, so with cantidadRepeticion 3 the inner
            // loop breaks after three passes; a 16-cell range at 10 per second lasts 4.8 s.
            int contadorVueltas = 1;
            float lapso = 1 / pojoCara.cara_por_segundo;
            int totalCaras = pojoCara.pos_final - pojoCara.pos_inicial;

            int contador = 0;
            while (true)
            {
                while (juegoPausado)
                    yield return false;
                Vector2 nuevoOffset = offsetInicial + getCara(contador + pojoCara.pos_inicial - 1);
                GetComponent<Renderer>().material.SetTextureOffset("_SpriteCara", nuevoOffset);
                contador++;
                if (contador > totalCaras)
                {
                    contador = 0;
                    contadorVueltas++;
                }
                yield return new WaitForSeconds(lapso);
                if (contadorVueltas > cantidadRepeticion)
                    break;
            }
        }
    }

    private POJOcara getPOJOCaraRandom()
    {
        int random = -1;
        // State 0 picks any of the four negative ranges, 1 returns the winning range and 2 always
        // takes the second range (cells 17 to 32).
        if(lienzoContainer.estadoGameplay == 0)
        {
            random = UnityEngine.Random.Range(0, listadoCarasNegativas.Count);
        }
        else if(lienzoContainer.estadoGameplay == 1)
        {
            return pojoCaraGanar;
        }
        else if(lienzoContainer.estadoGameplay == 2)
        {
            random = 1;
        }

        POJOcara pojoCaraFinal = listadoCarasNegativas[random];

        return pojoCaraFinal;
    }
    IEnumerator procesoSprite()
    {

        int contador = 0;
        while (true)
        {
            // Steps through cells 0 to 64 with a random delay of up to a quarter second per step.
            Vector2 nuevoOffset = offsetInicial + getCara(contador);
            GetComponent<Renderer>().material.SetTextureOffset("_SpriteCara", nuevoOffset);
            contador++;
            if (contador > 64)
            {
                contador = 0;
            }
            yield return new WaitForSeconds(UnityEngine.Random.value * 0.25f);
        }

    }

    private Vector2 getCara(int cara)
    {
        // Cell 10 gives fila 1 and columna 2, hence offset (0.25, -0.125); rows move the offset
        // down the sheet.
        int fila = (int)(cara / x);
        int columna = (int)(cara % y);
        float offSetX = 1f / x;
        float offSetY = 1f / y;
        Vector2 offSet = new Vector2(offSetY * columna,-offSetX * fila);
        return offSet;
    }

    private void Update()
    {
        // Stopping all coroutines also ends procesoVerificarToque, so later painting no longer
        // changes the face.
        if (lienzoContainer.estadoGameplay == 1)
        {
            GetComponent<Renderer>().material.SetTexture("_SpriteCara", faceTexturePositive);
            StopAllCoroutines();
        }
    }
    private void cargarSpriteCara()
    {
        listadoCarasNegativas = new List<POJOcara>();
        // The four negative ranges split cells 1 to 64 into 16-cell blocks.
        listadoCarasNegativas.Add(new POJOcara(10, 1, 16));
        listadoCarasNegativas.Add(new POJOcara(10, 17, 32));
        listadoCarasNegativas.Add(new POJOcara(10, 33, 48));
        listadoCarasNegativas.Add(new POJOcara(10, 49, 64));

        pojoCaraPintado = new POJOcara(10, 61, 64);
        pojoCaraGanar = new POJOcara(10, 45, 48);

        CRUDFaces cf = new CRUDFaces();

        // Both face textures are loaded through Resources.Load from paths CRUDFaces returns.
        string pathPositive = cf.getRandomFacePositive();
        faceTexturePositive = Resources.Load(pathPositive) as Texture;

        string path = cf.getRandomFaceNegative();
        faceTextureNegative = Resources.Load(path) as Texture;
    }
}
