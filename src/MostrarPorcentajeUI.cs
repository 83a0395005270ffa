/*
 * Drives the end of a two-player painting match as a state machine in Update keyed on estado. At
 * -1 it clears both canvases to black and resets their percentages. At 0 it mirrors each canvas's
 * painted percentage into a fill bar. At 1 it picks the side that reached 98%, sets the winner's
 * and loser's canvases, animations and camera, and unlocks the next level. At 2 it swaps in the
 * victory audio, removes power-ups and starts the timed win UI. State 5 turns the winner toward
 * the camera and moves estado to 6, where no case matches and Update idles. Rotacion reads estado
 * and stops spinning once it is above 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MostrarPorcentajeUI : MonoBehaviour
{
    public Transform objBarraIzq;
    public Transform objBarraDer;
    public Transform objLienzoManager;
    public Transform mensajeGanador;

    public Transform prefabMensajeganador;
    
    private Text scriptMensajeGanador;
    private Image barraIzq;
    private Image barraDer;
    private LienzoManager lienzoManager;
    private LienzoContainer container1;
    private LienzoContainer container2;
    /// <summary>
    /// Public because Rotacion polls it: any value above 0 means the match has been decided.
    /// </summary>
    public int estado;

    private CRUDEscenarios crudescenarios;
    private CRUDTrucos crudtrucos;
    /// <summary>
    /// Level id read from PlayerPrefs. PlayerPrefs.GetInt returns 0 when the key is missing. The
    /// next level unlocked is this id plus one.
    /// </summary>
    private int idActual;

    private float contadorFinal;    

    [Space(10)]
    public GameObject winUI;
    public float winUIDelay;
    public CameraWin_Controller myCamera;

    [Space(10)]
    public Transform ui1;
    public Transform ui2;
    public Transform ui3;
    public Transform ui4;
    public Transform ui5;

    public AudioClip musicaGanar;
    public AudioClip[] personajeGanar;
    /// <summary>
    /// Kept from Start so the world music can be restored after the victory track.
    /// </summary>
    private AudioClip audioIni;

    private PowerUp_Manager[] myPwUpManagers;    
    private Transform winner;

    private void Start()
    {
        contadorFinal = 0;
        estado = -1;
        ocultarMostrarUI(false);

        barraIzq = objBarraIzq.GetComponent<Image>();
        barraDer = objBarraDer.GetComponent<Image>();
        barraIzq.fillAmount = 0;
        barraDer.fillAmount = 0;

        crudescenarios = new CRUDEscenarios();
        crudtrucos = new CRUDTrucos();

        idActual = UnityEngine.PlayerPrefs.GetInt("LEVEL_SELECTED");

        lienzoManager = objLienzoManager.GetComponent<LienzoManager>();
        // The containers are only taken when the manager already holds at least two entries.
        // Update takes them again in state -1.
        if(lienzoManager.listaLienzoContainer.Count > 1)
        {
            container1 = lienzoManager.listaLienzoContainer[0].GetComponent<LienzoContainer>();
            container2 = lienzoManager.listaLienzoContainer[1].GetComponent<LienzoContainer>();

            container1.totalPorcentaje = 0f;
            container2.totalPorcentaje = 0f;
        }
        scriptMensajeGanador = mensajeGanador.GetComponent<Text>();
        myPwUpManagers = FindObjectsOfType<PowerUp_Manager>();
        audioIni = GameObject.Find("audioBaseMundo").GetComponent<AudioSource>().clip;
    }

    void Update()
    {
        switch (estado)
        {
            case -1:

                // Runs once: the containers are fetched again and cleared to black, so both
                // canvases start empty.
                if (lienzoManager.listaLienzoContainer.Count > 1)
                {
                    container1 = lienzoManager.listaLienzoContainer[0].GetComponent<LienzoContainer>();
                    container2 = lienzoManager.listaLienzoContainer[1].GetComponent<LienzoContainer>();
                    container1.limpiarRenderTexture(Color.black);
                    container2.limpiarRenderTexture(Color.black);
                }

                container1.totalPorcentaje = 0f;
                container2.totalPorcentaje = 0f;

                estado = 0;                
                break;

            case 0:
                // The bars are crossed. The left bar shows the second container and the right bar
                // the first. A container at 98.5 gives a fill of 0.985, which passes the 0.98 test
                // below.
                barraIzq.fillAmount = container2.totalPorcentaje / 100f;
                barraDer.fillAmount = container1.totalPorcentaje / 100f;

                if (barraIzq.fillAmount >= 0.98f || barraDer.fillAmount >= 0.98f)
                {
                    estado = 1;
                }
                break;

            case 1:

                // Disables each model's AnimationManager so the Animator.Play calls below are the
                // last animation change.
                container1.pojoLienzo.modelo.GetComponent<AnimationManager>().enabled = false;
                container2.pojoLienzo.modelo.GetComponent<AnimationManager>().enabled = false;

                // The two checks are independent. If both bars pass in the same frame, both
                // branches run and the second sets the final winner and camera.
                if (barraIzq.fillAmount >= 0.98f)
                {
                    // The winning canvas is filled white and the loser's black. estadoGameplay is
                    // set to 1 for the winner and 2 for the loser.
                    container2.limpiarRenderTexture(Color.white);
                    container1.limpiarRenderTexture(Color.black);

                    container2.estadoGameplay = 1;
                    container1.estadoGameplay = 2;

                    crudescenarios.unlockLevel(idActual + 1);

                    Animator animator = container1.pojoLienzo.modelo.GetComponent<Animator>();
                    animator.Play("IdleNeg");

                    Animator animator2 = container2.pojoLienzo.modelo.GetComponent<Animator>();
                    animator2.Play("JumpX");

                    myCamera.StartWinCamera(0);
                    winner = container2.pojoLienzo.modelo;
                }

                if (barraDer.fillAmount >= 0.98f)
                {
                  
                    container1.limpiarRenderTexture(Color.white);
                    container2.limpiarRenderTexture(Color.black);

                    container1.estadoGameplay = 1;
                    container2.estadoGameplay = 2;

                    crudescenarios.unlockLevel(idActual + 1);

                    Animator animator = container1.pojoLienzo.modelo.GetComponent<Animator>();
                    animator.Play("JumpX");

                    Animator animator2 = container2.pojoLienzo.modelo.GetComponent<Animator>();
                    animator2.Play("IdleNeg");

                    myCamera.StartWinCamera(1);
                    winner = container1.pojoLienzo.modelo;

                }
                // Moves from 1 to 2, so the audio and win UI setup runs on the next frame.
                estado++;
                break;

            case 2:
                GameObject.Find("ScriptsAudioP1").GetComponent<AudioManager>().enabled = false;
                GameObject.Find("ScriptsAudioP2").GetComponent<AudioManager>().enabled = false;
                GameObject.Find("audioPersonajeDer").GetComponent<AudioSource>().clip = null;
                GameObject.Find("audioBaseMundo").GetComponent<AudioSource>().clip = musicaGanar;
                GameObject.Find("audioBaseMundo").GetComponent<AudioSource>().Play();
                // Random.Range with ints excludes the upper bound, so any index from 0 to Length−1
                // may be picked. The clip always plays on the left character's source, whichever
                // side won.
                GameObject.Find("audioPersonajeIzq").GetComponent<AudioSource>().clip = personajeGanar[Random.Range(0, personajeGanar.Length)];
                GameObject.Find("audioPersonajeIzq").GetComponent<AudioSource>().Play();
                StartCoroutine(EnableWinUI());
                // borramos los dos power Ups
                foreach(PowerUp_Manager pwUpManager in myPwUpManagers)
                {
                    pwUpManager.KillPowerUps();
                }

                // Jumps straight to 5, so the winner is turned toward the camera next frame.
                estado = 5;
                break;

            case 3:
                // Counts seven seconds of scaled time before moving on to the challenges scene
                // load in state 4.
                if (contadorFinal < 7f)
                {
                    contadorFinal += Time.deltaTime;
                }
                else
                {
                    estado++;
                }
                break;

            case 4:
                Camera.main.GetComponent<Navegacion>().loadChallenges();
                estado++;
                break;
            case 5:
                // winner was set in state 1. LookAt turns its forward axis toward the win camera.
                WinnerFaceCamera(winner);
                estado++;
                break;
        }
    }

    private void detenerAnim()
    {
        container1.pojoLienzo.modelo.GetComponent<AnimationManager>().enabled = false;
        container2.pojoLienzo.modelo.GetComponent<AnimationManager>().enabled = false;

        Animator animator = container1.pojoLienzo.modelo.GetComponent<Animator>();
        animator.Play("IdleNeg");

        Animator animator2 = container2.pojoLienzo.modelo.GetComponent<Animator>();
        animator2.Play("JumpX");
    }

    private void ocultarMostrarUI(bool mostrar)
    {
        // The two Images, two Texts and one Image-plus-Button are toggled together. Start calls
        // this with false.
        ui1.GetComponent<Image>().enabled = mostrar;
        ui2.GetComponent<Image>().enabled = mostrar;
        ui3.GetComponent<Text>().enabled = mostrar;
        ui4.GetComponent<Text>().enabled = mostrar;
        ui5.GetComponent<Image>().enabled = mostrar;
        ui5.GetComponent<Button>().enabled = mostrar;
    }

    private IEnumerator EnableWinUI()
    {
        // Timeline from when this starts: the win UI appears after winUIDelay seconds, the
        // original world music returns 18 seconds later, and the main menu loads 30 seconds after
        // that, using scaled time throughout.
        yield return new WaitForSeconds(winUIDelay);
        winUI.SetActive(true);

        yield return new WaitForSeconds(18);

        GameObject.Find("audioBaseMundo").GetComponent<AudioSource>().clip = audioIni;
        GameObject.Find("audioBaseMundo").GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(30);

        Camera.main.GetComponent<Navegacion>().loadMainMenu();
    }

    private void WinnerFaceCamera(Transform character)
    {
        character.LookAt(myCamera.transform);
    }
}
