/*
 * Runs the in-game pause menu: pausing, opening the restart and exit panels, muting or stepping
 * the volume of the two character sources and the background music, and keeping the speaker and
 * music button sprites in step with the mute state. Pausing works by setting Time.timeScale to 0
 * and flipping juegoPausado, which other scripts read. Rotacion polls that flag on the UI_MANAGER
 * object. The power-up managers in the scene are collected half a second after Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuPausaController : MonoBehaviour {
    public GameObject reStartview;
    public GameObject exitMessageView;
    public AudioSource pj1;
    public AudioSource pj2;
    public AudioSource musicaFondo;
    public GameObject vidaLeft;
    public GameObject vidaRight;
    public Sprite musicOn;
    public Sprite musicOff;
    public GameObject musicButton;
    public Sprite parlanteOn;
    public Sprite parlanteOff;
    public GameObject parlanteButton;
    public AudioMixer myMixer;
    /// <summary>
    /// Public so other scripts can poll it. Rotacion stops advancing its spin while this is true.
    /// </summary>
    public bool juegoPausado;

    public PowerUp_Manager[] myPowerUpManagers;

    // Use this for initialization
    void Start () {
        juegoPausado = false;
        Time.timeScale = 1.0f;
        // Runs as a coroutine so the search happens after the scene's objects have had time to
        // appear.
        StartCoroutine(FindPowerUpManagers());
    }

    IEnumerator FindPowerUpManagers()
    {
        // WaitForSeconds counts scaled time, so if the game is paused within this half second the
        // search waits until play resumes.
        yield return new WaitForSeconds(0.5f);
        myPowerUpManagers = FindObjectsOfType<PowerUp_Manager>();
    }

    public void pauseGame()
    {
        // Each call toggles the pause. Time.timeScale 0 freezes Time.deltaTime and scaled waits; 1
        // restores normal speed.
        juegoPausado = !juegoPausado;
        if (!juegoPausado)
        {
            Time.timeScale = 1.0f;
        }
        else
        {
            Time.timeScale = 0.0f;
        }
    }

    /// <summary>
    /// Not called anywhere. It expects an Animator, a Rotacion, a MeshCollider
    /// and a SpriteCara on the model.
    /// </summary>
    private void pausarJugador(Transform modelo, bool activar)
    {
        modelo.GetComponent<Animator>().enabled = activar;
        modelo.GetComponent<Rotacion>().enabled = activar;
        modelo.GetComponent<MeshCollider>().enabled = activar;
        modelo.GetComponent<Rotacion>().enabled = activar;
        modelo.GetComponent<SpriteCara>().juegoPausado = !activar;
    }

    public void openRestartView()
    {
        if (reStartview.activeSelf)
        {
            reStartview.SetActive(false);
        }
        else
        {
            reStartview.SetActive(true);
        }
    }

    public void openExitMessage()
    {
        if (exitMessageView.activeSelf)
        {
            exitMessageView.SetActive(false);
        }
        else
        {
            exitMessageView.SetActive(true);
        }
    }

    public void muteAudioCharacters()
    {
		// The first character's state decides both sources: if the second source differs, this
		// call brings it in line with the first.
		if (pj1.mute)
		{
			pj1.mute = false;
			pj2.mute = false;
		}
		else {
			pj1.mute = true;
			pj2.mute = true;
		}
        // The sprite is chosen from the new mute state, so the mute change has to come first.
        changeImageParlanteButton();
    }

    public void muteAudioFondo()
    {
		if (musicaFondo.mute)
		{
			musicaFondo.mute = false;
		}
		else {
			musicaFondo.mute = true;
		}
        changeImageMusicaButton();
    }

    public void changeImageMusicaButton() {
        if (!musicaFondo.mute)
        {
            musicButton.GetComponent<Image>().sprite = musicOn;
        }
        else {
            musicButton.GetComponent<Image>().sprite = musicOff;
        }            
    }

    public void changeImageParlanteButton()
    {
        // Only the first character's source is read, because the mute methods keep both sources in
        // the same state.
        if (!pj1.mute)
        {
            parlanteButton.GetComponent<Image>().sprite = parlanteOn;
        }
        else{
            parlanteButton.GetComponent<Image>().sprite = parlanteOff;
        }            
    }

    public void volumeUpCharacters()
    {
        // Raising the volume also unmutes, and the button sprite is then refreshed to match. For
        // example, 0.6 becomes 0.8 on both sources.
        pj1.mute = false;
        pj2.mute = false;
        pj1.volume = pj1.volume + 0.2f;
        pj2.volume = pj2.volume + 0.2f;
        changeImageParlanteButton();
    }
    public void volumeDownCharacters()
    {
        // Unlike the raise, lowering leaves the mute flag and the button sprite unchanged.
        pj1.volume = pj1.volume - 0.2f;
        pj2.volume = pj2.volume - 0.2f;
    }
    public void volumeDownMusic()
    {        
        musicaFondo.volume = musicaFondo.volume - 0.2f;
    }

    public void volumeUpMusic()
    {
        musicaFondo.mute = false;        
        musicaFondo.volume = musicaFondo.volume + 0.2f;
        changeImageMusicaButton();
    }

    public void SoundFXVolumeControl(float volume)
    {
        // Sets the mixer's exposed parameter named "sfxVol" to the slider value. The parameter
        // must be exposed under that exact name in myMixer.
        myMixer.SetFloat("sfxVol", volume);
    }

    public void MusicVolumeControl(float volume)
    {
        myMixer.SetFloat("musicVol", volume);
    }

    public void updateLifeCharacterLeft()
    {
        Image image = vidaLeft.GetComponent<Image>();
        // A fill of 0 empties the life bar image.
        image.fillAmount = 0;
    }

    public void updateLifeCharacterRight()
    {
        Image image = vidaRight.GetComponent<Image>();
        image.fillAmount = 0;
    }

    public void loadMenuPrincipal()
    {
        // Calls pauseGame first so timeScale goes back to 1, but only if the game was paused;
        // otherwise the toggle would pause it and the next scene would start frozen.
        if (juegoPausado) pauseGame();
        SceneManager.LoadScene("2. Menu Principal", LoadSceneMode.Single);

    }

}
