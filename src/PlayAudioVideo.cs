/*
 * Waits a fixed time after the scene starts, closes a curtain image and returns to the main menu.
 * Start caches the curtain's Image and starts procesov2, which waits duracionAudio seconds and
 * then runs cerrarCortina to completion. cerrarCortina grows the Image's fillAmount from 0 to 1
 * over duracionCortina seconds. It then pauses 0.3 seconds and calls loadMainMenu on the
 * Navegacion component of the main camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class PlayAudioVideo : MonoBehaviour
{
    public AudioSource audioSource;
    public VideoPlayer videoPlayer;

    public Transform objetoCortina;
    public float duracionCortina;
    public float duracionAudio;

    private int estado;

    Image scriptCortina;
    // Start is called before the first frame update
    void Start()
    {
        scriptCortina = objetoCortina.GetComponent<Image>();
        StartCoroutine(procesov2());
    }

    IEnumerator procesov2()
    {
        yield return new WaitForSeconds(duracionAudio);
        yield return StartCoroutine(cerrarCortina());
    }

    IEnumerator proceso()
    {
        while (true)
        {
            if (videoPlayer.frame >= Convert.ToInt64(videoPlayer.frameCount) && audioSource.time> duracionAudio)
            {
                break;
            }
            yield return false;
        }
        
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(cerrarCortina());

        yield return true;
    }

    IEnumerator cerrarCortina()
    {
        float contadorTiempo = 0;
        scriptCortina.enabled = true;
        while (true)
        {
            contadorTiempo += Time.deltaTime;

            // Fill is elapsed time over duration: with duracionCortina 2, after 1 second the ratio
            // is 0.5 and the image is half filled.
            float totalCerrado = contadorTiempo / duracionCortina;

            scriptCortina.fillAmount = totalCerrado;
            if (totalCerrado >= 1)
            {
                break;
            }
            yield return false;
        }
        yield return new WaitForSeconds(0.3f);
        Camera.main.GetComponent<Navegacion>().loadMainMenu();
        yield return true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
