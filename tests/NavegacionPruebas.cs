/*
 * Walks the menu flow scene by scene: the first-run start and its curtain, localized parent links,
 * the world and level selector, character selection, the loading bar, and the reward scene. Each
 * test opens one scene by name, advances frames, and checks active scene names, PlayerPrefs keys
 * and UI state. Deslizar builds a swipe from two single-frame touches at height 300.
 */
using System;
using System.IO;
using System.Linq;
using GameToolkit.Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PruebasNavegacion : Escena
{
    [Fact]
    public void PrimeraEjecucionVaAlVideoYLuegoAlMenu_LaSiguienteDirectoAlMenu()
    {
        Abrir(Escenas.Inicio);
        Esperar(0.1f);
        // With a fresh data folder, the start scene has already moved on to build index 1 within
        // three frames.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Esperar(3.5f);
        // After 3.6 seconds in total the curtain image is enabled, and one second later the main
        // menu is active.
        Assert.True(Buscar<Image>("Cortina").enabled);
        Esperar(1);
        Assert.Equal("2. Menu Principal", SceneManager.GetActiveScene().name);

        // Reopening the start scene with the same data folder now goes straight to the menu.
        Abrir(Escenas.Inicio);
        Esperar(0.1f);
        Assert.Equal("2. Menu Principal", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void UnEnlaceWebAbreLaDireccionDelIdiomaActual()
    {
        Abrir("2. Menu Principal");
        // Console output is captured because each OpenURL call appears as a line written there;
        // the finally block restores the writer and the language even if a call throws.
        StringWriter salida = new StringWriter();
        TextWriter consola = Console.Out;
        SystemLanguage idioma = Localization.Instance.CurrentLanguage;
        Console.SetOut(salida);
        try
        {
            // Unknown is tried last and must add no line, since only three lines are expected.
            foreach (SystemLanguage l in new[] { SystemLanguage.Spanish, SystemLanguage.English, SystemLanguage.Portuguese, SystemLanguage.Unknown })
            {
                Localization.Instance.CurrentLanguage = l;
                Buscar<Navegacion>("Main Camera").loadParentsGuide();
            }
        }
        finally
        {
            Console.SetOut(consola);
            Localization.Instance.CurrentLanguage = idioma;
        }
        // Empty entries are dropped so a trailing newline adds no element.
        Assert.Equal(new[] { "OpenURL: http://www.juego-es.example/padres.html", "OpenURL: http://www.juego-en.example/parents.html",
            "OpenURL: http://www.juego-pt.example/pais.html" }, salida.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    static void Deslizar(float desdeX, float hastaX)
    {
        // Each touch lasts one frame, so a swipe is two frames spanning a horizontal distance of
        // hastaX - desdeX.
        Tocar(desdeX, 300, TouchPhase.Began);
        Tocar(hastaX, 300, TouchPhase.Ended);
    }

    [Fact]
    public void UnNivelBloqueadoNoTomaClicsYDeslizarCambiaDeMundoDandoLaVuelta()
    {
        Abrir("4. Mundo niveles");
        // Un boton mas que los niveles de cada mundo
        GameObject sobrante = new GameObject("Nivel4");
        sobrante.AddComponent<Image>();
        sobrante.AddComponent<Button>();
        Buscar<SelectLevel>("SelectLevel").levels.Add(sobrante);
        Esperar(0.1f);
        Assert.False(sobrante.activeSelf);
        Assert.True(Buscar<Button>("Nivel1").enabled);
        // Level 2 is locked in a fresh database, so its button is disabled and shows the locked
        // sprite.
        Assert.False(Buscar<Button>("Nivel2").enabled);
        Assert.Equal("Nivel2_Bloqueado", Buscar<Image>("Nivel2").sprite.name);

        // A 100-pixel swipe keeps world 1, while the 600-pixel swipes switch worlds. Going forward
        // from world 2 wraps to world 1, and going backward from world 1 wraps to world 2.
        Deslizar(700, 600);
        Assert.Equal("Mundo1", Buscar<Image>("FondoMundo").sprite.name);
        Deslizar(900, 300);
        Assert.Equal("Mundo2", Buscar<Image>("FondoMundo").sprite.name);
        // In world 2 the first button shows level 4, so levels are numbered across worlds, three
        // per world.
        Assert.Equal("Nivel4_Bloqueado", Buscar<Image>("Nivel1").sprite.name);
        Assert.False(sobrante.activeSelf);
        Deslizar(900, 300);
        Assert.Equal("Mundo1", Buscar<Image>("FondoMundo").sprite.name);
        Deslizar(300, 900);
        Assert.Equal("Mundo2", Buscar<Image>("FondoMundo").sprite.name);

        // Button 2 in world 2 stores level 5: the three levels of world 1 plus 2, matching Nivel1
        // showing level 4 there.
        Buscar<SelectLevel>("SelectLevel").loadSelectCharactersScene(2);
        Esperar(0.1f);
        Assert.Equal(5, PlayerPrefs.GetInt("LEVEL_SELECTED"));
        Assert.Equal("5. Seleccion personajes", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ElegirPersonajeGuardaElIdMostradoYUnBotonSuDificultad()
    {
        Abrir("5. Seleccion personajes");
        Esperar(0.1f);
        // The left difficulty key already holds 2 once the scene has started.
        Assert.Equal(2, PlayerPrefs.GetInt("LEFT_CHARACTER_DIFFICULT"));
        ShowCharacters izq = Buscar<ShowCharacters>("SelectorIzq");
        int antes = PlayerPrefs.GetInt("LEFT_CHARACTER_SELECTED");
        izq.loadNextTruco();
        // Character ids cycle from 1 to 4: from 4, antes % 4 + 1 gives 1; otherwise the id goes up
        // by one.
        Assert.Equal(antes % 4 + 1, PlayerPrefs.GetInt("LEFT_CHARACTER_SELECTED"));
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<RotacionSelector>().Length);

        // Argument 6 sets difficulty 3 and colours the third left button, while the first stays
        // white.
        izq.botonDif(6);
        Assert.Equal(3, PlayerPrefs.GetInt("LEFT_CHARACTER_DIFFICULT"));
        Assert.Equal(izq.colorBotonSeleccionado, Buscar<Image>("DificultadIzq3").color);
        Assert.Equal(Color.white, Buscar<Image>("DificultadIzq1").color);
        Assert.Contains("ShowCharacters3:fin", Buscar<Text>("TextoDebug").text);
    }

    [Fact]
    public void ElModeloZaldezoRecibeSusAjustesDePosicionYCara()
    {
        Abrir("5. Seleccion personajes");
        Esperar(0.1f);
        ShowCharacters der = Buscar<ShowCharacters>("SelectorDer");
        while (PlayerPrefs.GetInt("RIGHT_CHARACTER_SELECTED") != 1) der.loadNextTruco();
        // Id 1 places the model at y -1 with face offset x -0.185; the next id moves it to y -1.5
        // with offset -0.235.
        Assert.Equal(new Vector3(5, -1, 9.6f), Derecho().transform.position);
        Assert.Equal(-0.185f, Derecho().GetComponent<Renderer>().material.offsets["_SpriteCara"].x, 4);
        der.loadNextTruco();
        Assert.Equal(new Vector3(5, -1.5f, 9.6f), Derecho().transform.position);
        Assert.Equal(-0.235f, Derecho().GetComponent<Renderer>().material.offsets["_SpriteCara"].x, 4);
    }

    static GameObject Derecho()
    {
        // Of the two rotating selector models, the right one is the one with positive x.
        return UnityEngine.Object.FindObjectsOfType<RotacionSelector>().Select(r => r.gameObject).First(g => g.transform.position.x > 0);
    }

    [Fact]
    public void LaBarraDeCargaTerminaEnLaPartida()
    {
        // A level is chosen before the loading scene opens, as the level selector would do.
        PlayerPrefs.SetInt("LEVEL_SELECTED", 1);
        Abrir("0. Loading");
        Image barra = Buscar<Image>("BarraCarga");
        Esperar(0.1f);
        float primera = barra.fillAmount;
        Esperar(0.1f);
        // After three frames the bar must be past 0.05 and then grow by at least 0.05 over the
        // next three, so it fills gradually rather than at once.
        Assert.InRange(primera, 0.05f, barra.fillAmount - 0.05f);
        Esperar(0.3f);
        // Within half a second in total, the gameplay scene is active.
        Assert.Equal("gamePlayScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LaRecompensaMuestraElPersonajeGuardado()
    {
        // The reward scene takes the character id from this key, so it is set before loading.
        PlayerPrefs.SetInt("ID_TRUCO_UNLOCKED", 3);
        Abrir("11.CharacterReward");
        Esperar(0.1f);
        GameObject cilindro = GameObject.Find("Cilindro3");
        Assert.Equal("Cilindro_Color", cilindro.GetComponent<Renderer>().material.mainTexture.name);
        Assert.NotNull(cilindro.GetComponent<RotacionSelector>());
    }
}
