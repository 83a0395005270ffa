/*
 * Loads gamePlayScene asynchronously on Start and shows the load progress in the fill amount of
 * the Image on objBarra, which works as a loading bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LanzarEscenaJuego : MonoBehaviour
{
    public Transform objBarra;

    private Image scriptBarra;

    private AsyncOperation asyncCarga;

    void Start()
    {
        this.scriptBarra = this.objBarra.GetComponent<Image>();
        StartCoroutine(cargarEscenaPrincipal());
    }

    void Update()
    {
        
    }

    IEnumerator cargarEscenaPrincipal()
    {
        this.asyncCarga = SceneManager.LoadSceneAsync("gamePlayScene", LoadSceneMode.Single);

        while (!this.asyncCarga.isDone)
        {
            // The loop yields once per frame, so the bar is updated every frame until the load is
            // done.
            this.scriptBarra.fillAmount = this.asyncCarga.progress;
            yield return false;
        }

        yield return this.asyncCarga;
    }
}
