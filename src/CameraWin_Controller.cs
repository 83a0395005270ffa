using System.Collections;
using UnityEngine;

/// <summary>
/// On the match camera: StartWinCamera(0) moves it toward the left player and StartWinCamera(1)
/// toward the right one, over duracion seconds.
/// </summary>
public class CameraWin_Controller : MonoBehaviour
{
    public Transform posGanadorIzq;
    public Transform posGanadorDer;
    public float duracion = 1f;

    public void StartWinCamera(int lado)
    {
        Transform destino = posGanadorIzq;
        if (lado == 1)
        {
            destino = posGanadorDer;
        }
        StartCoroutine(moverCamara(destino));
    }

    IEnumerator moverCamara(Transform destino)
    {
        Vector3 posInicial = transform.position;
        Quaternion rotInicial = transform.rotation;
        float contador = 0f;
        while (contador < duracion)
        {
            transform.position = Vector3.Lerp(posInicial, destino.position, contador / duracion);
            transform.rotation = Quaternion.Lerp(rotInicial, destino.rotation, contador / duracion);
            contador += Time.deltaTime;
            yield return false;
        }
        transform.position = destino.position;
        transform.rotation = destino.rotation;
    }
}
