/*
 * Turns a selector model about the world Y axis, switching between moving and still phases of
 * random length. The first phase lasts TIME_MOVING seconds. The angle is 90 × (contadorTiempo −
 * lastTime) × velocidad.
 */
using UnityEngine;

public class RotacionSelector : MonoBehaviour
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
    }

    // Update is called once per frame
    void Update()
    {
        contadorTiempo += Time.deltaTime;
        timeLeft -= Time.deltaTime;

        if (timeLeft <= 0)
        {
            move = !move;
            if (move) timeLeft = Random.value * TIME_MOVING;
            else timeLeft = Random.value * TIME_STILL;
        }

        if (move)
        {
            // While moving, contadorTiempo rises and lastTime falls by deltaTime, so the
            // difference grows by 2·deltaTime. With velocidad 1, that is 180 degrees per second.
            // While still, both rise equally and the angle holds.
            transform.rotation = Quaternion.AngleAxis(90f * (contadorTiempo - lastTime) * velocidad, Vector3.up);
            lastTime -= Time.deltaTime;
        }
        else
        {
            lastTime += Time.deltaTime;
        }
    }

    private float lastTime;
    private float contadorRotacion;


}
