/*
 * Spins a character model about the world Y axis in random bursts until the match ends, then turns
 * it to face Vector3.back over one second. procesoRotacion loops: one rotar run, then a random
 * pause. rotar adds to contadorRotacion, so each burst continues from the last angle.
 * verificarFinal reads MostrarPorcentajeUI.estado on UI_MANAGER and ends the spin. rotar reads
 * MenuPausaController.juegoPausado to hold still while the game is paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rotacion : MonoBehaviour
{
    public float velocidad;
    private float timeLeft;
    public float TIME_MOVING = 5.0f;
    public float TIME_STILL = 2.0f;
    public bool move;
    private float contadorTiempo;

    private MenuPausaController scriptPause;
    private MostrarPorcentajeUI scriptPorcentaje;

    private Coroutine corutinaRotacion;

    private void Start()
    {
        timeLeft = TIME_MOVING;
        move = true;
        contadorTiempo = 0;
        corutinaRotacion = StartCoroutine(procesoRotacion());
        // verificarFinal runs until its first yield right here, so scriptPorcentaje is set before
        // rotar reads it. procesoRotacion yields at its first line and reaches rotar only on a
        // later frame.
        StartCoroutine(verificarFinal());
    }

    private IEnumerator verificarFinal()
    {
        scriptPorcentaje = GameObject.Find("UI_MANAGER").GetComponent<MostrarPorcentajeUI>();
        while (true)
        {
            if (scriptPorcentaje.estado > 0) break;
            yield return false;
        }

        // Only the outer loop is stopped. A rotar coroutine that is already running ends on its own
        // once estado is above 0, so it no longer writes the rotation.
        StopCoroutine(corutinaRotacion);

        float tiempoTotal = 1f;
        float contador = 0f;
        Quaternion qInicial = transform.rotation;
        // Blends linearly from the current rotation to a facing of Vector3.back over one second of
        // scaled time. The final assignment then snaps to the exact target.
        Quaternion qFinal = Quaternion.LookRotation(Vector3.back);

        while (contador < tiempoTotal)
        {
            transform.rotation = Quaternion.Lerp(qInicial, qFinal, contador / tiempoTotal);
            contador += Time.deltaTime;
            yield return false;
        }

        transform.rotation = qFinal;

        yield return true;
    }
    
    private float lastTime;
    private float contadorRotacion;

    private IEnumerator procesoRotacion()
    {
        yield return false;
        scriptPause = GameObject.Find("UI_MANAGER").GetComponent<MenuPausaController>();

        contadorRotacion = 0f;

        float velocidadMinima = 0.3f;
        float velocidadMaxima = 1.5f;

        float tiempoMinimo = 2f;
        float tiempoMaximo = 5f;

        while (true)
        {
            float vel = Random.Range(velocidadMinima, velocidadMaxima);
            float tie = Random.Range(tiempoMinimo, tiempoMaximo);
            // Random.value below 0.5 gives +1 and otherwise −1, so each direction is equally
            // likely.
            float sen = Random.value < 0.5f ? 1 : -1;

            yield return StartCoroutine(rotar(vel, tie, sen));

            float tieEsp = Random.Range(tiempoMinimo, tiempoMaximo);
            yield return new WaitForSeconds(tieEsp);
        }
    }

    private IEnumerator rotar(float velocidad, float tiempo, float sentido)
    {

        float contador = 0;
        while(contador < tiempo && scriptPorcentaje.estado <= 0)
        {
            if (scriptPause.juegoPausado)
            {
                // Skipped frames leave contador unchanged, so paused time does not count toward
                // the burst length.
                yield return false;
                continue;
            }

            contadorRotacion += Time.deltaTime * velocidad * sentido;
            // contadorRotacion is in quarter turns. For example, speed 1.0, direction +1 and 2
            // seconds add 2.0, which means 180 degrees.
            transform.rotation = Quaternion.AngleAxis(90f * contadorRotacion, Vector3.up);

            contador += Time.deltaTime;
            yield return false;
        }

        yield return true;
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Nothing calls this method.
    /// </summary>
    void UpdateOld()
    {
        contadorTiempo += Time.deltaTime;
        timeLeft -= Time.deltaTime;

        if(timeLeft <= 0)
        {
            move = !move;
            if (move) timeLeft = Random.value * TIME_MOVING;
            else timeLeft = Random.value * TIME_STILL;
        }

        if(move)
        {
            transform.rotation = Quaternion.AngleAxis(90f * (contadorTiempo - lastTime) * velocidad, Vector3.up);
            lastTime -= Time.deltaTime;
        } else
        {
            lastTime += Time.deltaTime;
        }
    }
}
