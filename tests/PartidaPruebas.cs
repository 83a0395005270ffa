/*
 * Plays the gameplay scene for level 1 with fixed characters, checking setup, touch painting,
 * background saturation, winning and the pause menu. Partida stores the preferences, opens the
 * scene, waits half a second, then caches the canvas manager and both character objects by their
 * clone names; every test calls it first. Lienzo reads the LienzoContainer in a slot of that
 * manager, where slot 0 belongs to the right character and slot 1 to the left.
 */
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PruebasPartida : Escena
{
    // El personaje derecho (Cubo, ranura 0) esta en (3, 0, 9): en pantalla, cerca de (848, 291)
    const float DerX = 848, DerY = 291;

    /// <summary>
    /// These fields are filled by Partida and used only within the current test, since xUnit builds
    /// a new instance for each test.
    /// </summary>
    LienzoManager lienzos;
    GameObject derecho, izquierdo;

    void Partida()
    {
        PlayerPrefs.SetInt("LEVEL_SELECTED", 1);
        PlayerPrefs.SetInt("LEFT_CHARACTER_SELECTED", 1);
        PlayerPrefs.SetInt("RIGHT_CHARACTER_SELECTED", 2);
        Abrir("gamePlayScene");
        Esperar(0.5f);
        lienzos = Buscar<LienzoManager>("SCRIPT_MANAGER");
        // The clone name's suffix is the slot: the right character takes slot 0 and the left one
        // slot 1.
        derecho = GameObject.Find("Cubo(Clone)_0");
        izquierdo = GameObject.Find("Sphere_First20(Clone)_1");
    }

    LienzoContainer Lienzo(int ranura) => lienzos.listaLienzoContainer[ranura].GetComponent<LienzoContainer>();

    [Fact]
    public void LaPartidaPreparaPersonajesLienzosPowerUpsYEscenario()
    {
        Partida();
        Assert.Equal(new Vector3(-3, 0, 9), izquierdo.transform.position);
        Assert.Same(derecho.transform, Lienzo(0).pojoLienzo.modelo);
        Assert.Same(izquierdo.transform, Lienzo(1).pojoLienzo.modelo);
        // Slot 1's canvas sits at x 150; slot 0's sits near x 100, as the painting test's decal
        // check shows.
        Assert.Equal(150, Lienzo(1).lienzo.position.x);
        // The character's mask is the same render texture its canvas paints into, so strokes show
        // on the model.
        Assert.Same(Lienzo(0).renderTex, derecho.GetComponent<Renderer>().material.GetTexture("_Mascara"));
        Assert.Equal("Cubo_BnW", derecho.GetComponent<Renderer>().material.GetTexture("_GrisTex").name);

        PowerUp_Manager manager = Buscar<PowerUp_Manager>("PowerUp Manager 1");
        Assert.Equal(1, manager.pos);
        Assert.Equal(5, manager.transform.position.x);
        Assert.Equal("Fondo1", Buscar<Renderer>("Fondo").material.mainTexture.name);
        Assert.Equal("Suelo1", Buscar<Renderer>("Suelo").material.mainTexture.name);

        // A second scene stays loaded alongside gameplay and is gone three seconds later.
        Assert.Equal(2, SceneManager.sceneCount);
        Esperar(3);
        Assert.Equal(1, SceneManager.sceneCount);
    }

    [Fact]
    public void TocarUnPersonajePintaSuLienzoYLoPoneContento()
    {
        Partida();
        AudioManager audio = Buscar<AudioManager>("ScriptsAudioP1");
        Assert.Equal(0, audio.emotionState);
        Tocar(DerX, DerY, TouchPhase.Began);
        SpriteRenderer[] decals = Object.FindObjectsOfType<SpriteRenderer>();
        // The decal appears only on the right character's canvas near x 100, with none near x 150
        // on the left one.
        Assert.Single(decals, d => d.transform.position.x > 95 && d.transform.position.x < 105);
        Assert.DoesNotContain(decals, d => d.transform.position.x > 145 && d.transform.position.x < 155);
        // The touch also swaps the face texture to a positive one.
        Assert.StartsWith("Cara_Positiva", derecho.GetComponent<Renderer>().material.GetTexture("_SpriteCara").name);
        // AudioManager lee el pintando del cuadro anterior
        Esperar(1 / 30f);
        Assert.Equal(1, audio.emotionState);

        Esperar(1.2f);
        // After 1.2 more seconds the touched canvas reports between 1 and 50 percent coverage,
        // while the other stays at 0.
        Assert.InRange(Lienzo(0).totalPorcentaje, 1, 50);
        Assert.Equal(0, Lienzo(1).totalPorcentaje);
        Assert.Contains("_Pos_", audio.audioPersonaje.clip.name);
        AnimationManager animacion = derecho.GetComponent<AnimationManager>();
        Assert.Contains(animacion.animsPositive, a => derecho.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(a));
        // Three seconds later emotionState is back to 0.
        Esperar(3);
        Assert.Equal(0, audio.emotionState);
    }

    [Fact]
    public void ElFondoSigueAlLienzoQueVaDelante()
    {
        Partida();
        LoadSceneAssets escenario = Buscar<LoadSceneAssets>("loadLevel");
        Material fondo = Buscar<Renderer>("Fondo").material;
        // Percentages 20 and 40 give an effect amount of 0.4; a tie at 30 and then 120 against 10
        // leave it at 0.4.
        escenario.UpdateBGSaturation(20, 40);
        Assert.Equal(0.4f, fondo.floats["_EffectAmount"], 4);
        escenario.UpdateBGSaturation(30, 30);
        escenario.UpdateBGSaturation(120, 10);
        Assert.Equal(0.4f, fondo.floats["_EffectAmount"], 4);
    }

    [Fact]
    public void UnLienzoAl98PorCientoGanaDesbloqueaElNivelYVuelveAlMenu()
    {
        Partida();
        Texture2D blanco = new Texture2D(1, 1);
        blanco.SetPixels(new[] { Color.white });
        // Blitting a one-pixel white texture fills slot 1's whole render texture, so the left
        // canvas reads full coverage, above the 98 percent mark.
        Graphics.Blit(blanco, Lienzo(1).renderTex);
        Esperar(0.2f);

        // The loser idles in its negative state while the winner jumps.
        Assert.True(derecho.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IdleNeg"));
        Assert.True(izquierdo.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("JumpX"));
        // Winning level 1 unlocks index 1 of world 1, the next level.
        Assert.False(new CRUDEscenarios().getLevelsMundo(1)[1].getBloqueado());
        AudioSource musica = Buscar<AudioSource>("audioBaseMundo");
        Assert.Equal("musicaGanar", musica.clip.name);
        Assert.True(musica.isPlaying);
        // No PowerUp_Manager remains once the game is won.
        Assert.Empty(Object.FindObjectsOfType<PowerUp_Manager>());

        Esperar(1);
        // Two seconds after painting, the camera sits at the left-win marker; one second later the
        // win UI exists.
        Assert.Equal(GameObject.Find("PosCamaraGanaIzq").transform.position, Camera.main.transform.position);
        Esperar(1);
        Assert.NotNull(GameObject.Find("WinUI"));
        Esperar(19);
        // El giro al azar ya no pisa el giro final, y vuelve la musica del mundo
        Assert.Equal(Quaternion.LookRotation(Vector3.back), derecho.transform.rotation);
        Assert.Equal("musicaMundo", musica.clip.name);
        Assert.True(musica.isPlaying);
        // About 51 seconds after the win (0.2 + 1 + 1 + 19 + 30), the game is back at the main
        // menu.
        Esperar(30);
        Assert.Equal("2. Menu Principal", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LaPausaDetieneElGiroYLosTiempos()
    {
        Partida();
        MenuPausaController pausa = Buscar<MenuPausaController>("UI_MANAGER");
        AudioManager audio = Buscar<AudioManager>("ScriptsAudioP1");
        // pauseGame toggles: the first call freezes the rotation and the verbal countdown, and the
        // second resumes both.
        pausa.pauseGame();
        Quaternion giro = derecho.transform.rotation;
        float tiempo = audio.timeLeftVerbal;
        Esperar(2);
        Assert.Equal(giro.y, derecho.transform.rotation.y);
        Assert.Equal(tiempo, audio.timeLeftVerbal);

        pausa.pauseGame();
        Esperar(0.5f);
        Assert.NotEqual(giro.y, derecho.transform.rotation.y);
        Assert.True(audio.timeLeftVerbal < tiempo);
    }

    [Fact]
    public void ElMenuDePausaSilenciaAjustaVolumenYVuelveAlMenu()
    {
        Partida();
        MenuPausaController pausa = Buscar<MenuPausaController>("UI_MANAGER");
        pausa.muteAudioCharacters();
        Assert.True(pausa.pj1.mute && pausa.pj2.mute);
        Assert.Same(pausa.parlanteOff, pausa.parlanteButton.GetComponent<UnityEngine.UI.Image>().sprite);
        pausa.volumeUpCharacters();
        Assert.False(pausa.pj2.mute);
        // Raising the volume unmutes the characters, with pj1 ending at volume 1.
        Assert.Equal(1, pausa.pj1.volume);
        pausa.volumeDownMusic();
        // One step down leaves the background music at 0.8.
        Assert.Equal(0.8f, pausa.musicaFondo.volume, 4);
        pausa.muteAudioFondo();
        Assert.Same(pausa.musicOff, pausa.musicButton.GetComponent<UnityEngine.UI.Image>().sprite);
        // The mixer's musicVol parameter receives the value passed in, here -20.
        pausa.MusicVolumeControl(-20);
        Assert.Equal(-20, pausa.myMixer.values["musicVol"]);
        pausa.openRestartView();
        Assert.True(pausa.reStartview.activeSelf);

        // En pausa, salir vuelve a correr el tiempo; sin pausa, no lo detiene
        pausa.pauseGame();
        // The first call runs while paused, and the second runs unpaused; both leave timeScale at
        // 1, and the menu is reached.
        pausa.loadMenuPrincipal();
        Assert.Equal(1, Time.timeScale);
        pausa.loadMenuPrincipal();
        Esperar(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("2. Menu Principal", SceneManager.GetActiveScene().name);
    }
}
