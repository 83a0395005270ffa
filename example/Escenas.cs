/*
 * Builds the scenes that the host program plays and moves its world forward one frame at a time.
 * Registrar puts Lista into the scene manager's build list and sets Llenar as the loader. From
 * then on, each scene load calls Llenar, which creates that scene's named objects and fills their
 * fields through the helpers Crear, Prefab, Con and Ubicar. The two largest scenes are filled by
 * LlenarPartida and LlenarBanco. Cuadro advances the engine by 1/30 s. It then writes a white
 * square into each camera's target texture for every enabled SpriteRenderer in that camera's view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The host's scene table: the build list and, for each scene, the objects that its scripts find by
/// name or read through fields, set as the Inspector would. Cuadro runs one frame of 1/30 s.
/// </summary>
public static class Escenas
{
    public const string Inicio = "0. Inicio";
    public const string Banco = "13. Banco de pruebas";

    /// <summary>
    /// The order here is the build index, so Program loads index 0, Inicio, first. Each name must
    /// match a case label in Llenar to get its own objects. Any other name, such as "9.2 Alerta
    /// Retos info" or "7 Padres", falls to the default case and gets only a main camera.
    /// </summary>
    public static readonly string[] Lista =
    {
        Inicio, "1. Video_SPA", "1. Video_ENG", "1. Video_POR", "2. Menu Principal", "4. Mundo niveles",
        "5. Seleccion personajes", "0. Loading", "gamePlayScene", "6.7. Contador Juego Interfaz",
        "9.2 Alerta Retos info", "12. Tutorial", "10. Acerca de", "11.CharacterReward", "7 Padres", Banco
    };

    public static void Registrar()
    {
        // The scene manager gets a copy of the list, not Lista itself. Registrar must run before
        // any scene loads, or Llenar is not yet the loader for that load.
        SceneManager.buildScenes = new List<string>(Lista);
        SceneManager.sceneLoader = Llenar;
    }

    /// <summary>One frame; then each camera with a target texture "renders" the decals in its view.</summary>
    public static void Cuadro()
    {
        // Time moves first, so the pass below sees decals as they stand after this frame's Start,
        // Update, coroutines and LateUpdate.
        Engine.Step(1f / 30);
        foreach (Camera camara in Object.FindObjectsOfType<Camera>())
        {
            RenderTexture rt = camara.targetTexture;
            // Cameras with no target texture draw nothing here, and that includes every main
            // camera made by CamaraPrincipal.
            if (rt == null) continue;
            // The texture's current contents are read back before painting, so white from earlier
            // frames stays and each frame only adds squares.
            Texture2D imagen = new Texture2D(rt.width, rt.height);
            RenderTexture.active = rt;
            imagen.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
            RenderTexture.active = null;
            Color[] pixeles = imagen.GetPixels();
            foreach (SpriteRenderer decal in Object.FindObjectsOfType<SpriteRenderer>())
            {
                // La camara ve 10 x 10 unidades del plano xz alrededor de su posicion
                Vector3 p = decal.transform.position - camara.transform.position;
                // Side of the square in pixels: the decal's x scale in world units times pixels
                // per unit, which is width / 10 because the view spans 10 units.
                float lado = decal.transform.localScale.x * rt.width / 10;
                // Worked example: a 64 x 64 texture, with a decal 1 unit along x and 2 along z
                // from the camera, gives cx = 6 * 6.4 = 38.4 and cy = 7 * 6.4 = 44.8. The y offset
                // plays no part.
                float cx = (p.x + 5) * rt.width / 10, cy = (p.z + 5) * rt.height / 10;
                // Only the centre has to lie inside the view. A disabled decal, or one whose
                // centre falls outside the 10 x 10 area, is skipped whole.
                if (!decal.enabled || cx < 0 || cx >= rt.width || cy < 0 || cy >= rt.height) continue;
                // The square is clipped to the texture edges. Continuing the example with scale
                // 1.5, lado is 9.6, so rows 40 to 49 and columns 33 to 43 turn white.
                for (int y = (int)System.Math.Max(0, cy - lado / 2); y < System.Math.Min(rt.height, cy + lado / 2); y++)
                    for (int x = (int)System.Math.Max(0, cx - lado / 2); x < System.Math.Min(rt.width, cx + lado / 2); x++)
                        pixeles[y * rt.width + x] = Color.white;
            }
            // The painted pixels go back into the copy and are blitted onto the camera's own
            // texture.
            imagen.SetPixels(pixeles);
            Graphics.Blit(imagen, rt);
        }
    }

    /// <summary>
    /// Makes a new scene object with component T. Con reuses an existing component, so
    /// Crear&lt;Transform&gt; returns the Transform that every new GameObject already has.
    /// </summary>
    static T Crear<T>(string nombre) where T : Component, new() => Con<T>(new GameObject(nombre));

    /// <summary>
    /// Same as Crear, but the object comes from GameObject.CreatePrefab. It lies outside the scene
    /// and is reached only through the fields that hold it.
    /// </summary>
    static T Prefab<T>(string nombre) where T : Component, new() => Con<T>(GameObject.CreatePrefab(nombre));

    static T Con<T>(GameObject go) where T : Component, new() => go.GetComponent<T>() ?? go.AddComponent<T>();

    /// <summary>
    /// Returns the same component, so a placement can sit inside an assignment or a call.
    /// </summary>
    static T Ubicar<T>(T componente, float x, float y, float z) where T : Component
    {
        componente.transform.position = new Vector3(x, y, z);
        return componente;
    }

    /// <summary>
    /// Creates one object with an Image for each name and returns their transforms in the order
    /// given.
    /// </summary>
    static Transform[] Imagenes(params string[] nombres) =>
        System.Array.ConvertAll(nombres, n => Crear<Image>(n).transform);

    /// <summary>
    /// The camera is tagged MainCamera so that Camera.main can find it. It also carries Navegacion,
    /// in every scene that gets a main camera.
    /// </summary>
    static Camera CamaraPrincipal()
    {
        Camera camara = Crear<Camera>("Main Camera");
        camara.tag = "MainCamera";
        camara.gameObject.AddComponent<Navegacion>();
        return camara;
    }

    /// <summary>
    /// The Inicio, Loading and counter scenes get no camera. All other scenes, the default case
    /// included, get one.
    /// </summary>
    static void Llenar(Scene escena)
    {
        switch (escena.name)
        {
            case Inicio:
                Crear<FirstSceneValidator>("Validador").validate = true;
                break;
            case "1. Video_SPA":
            case "1. Video_ENG":
            case "1. Video_POR":
                CamaraPrincipal();
                PlayAudioVideo video = Crear<PlayAudioVideo>("Video");
                // The audio source and video player sit on the video object itself. The 3 s intro
                // clip matches duracionAudio below.
                video.audioSource = video.gameObject.AddComponent<AudioSource>();
                video.audioSource.clip = new AudioClip { name = "audioIntro", length = 3 };
                video.videoPlayer = video.gameObject.AddComponent<VideoPlayer>();
                Image cortina = Crear<Image>("Cortina");
                // The curtain starts disabled and empty (fill 0). duracionCortina gives the script
                // 1 s for it.
                cortina.enabled = false;
                cortina.fillAmount = 0;
                video.objetoCortina = cortina.transform;
                video.duracionAudio = 3;
                video.duracionCortina = 1;
                break;
            case "2. Menu Principal":
                CamaraPrincipal();
                Crear<MainMenuController>("MenuController");
                break;
            case "4. Mundo niveles":
                CamaraPrincipal();
                SelectLevel seleccion = Crear<SelectLevel>("SelectLevel");
                seleccion.levels = new List<GameObject>();
                // The levels list keeps the order Nivel1, Nivel2, Nivel3, and each level is a
                // button.
                foreach (Transform nivel in Imagenes("Nivel1", "Nivel2", "Nivel3"))
                {
                    nivel.gameObject.AddComponent<Button>();
                    seleccion.levels.Add(nivel.gameObject);
                }
                seleccion.backgroundWorld = Crear<Image>("FondoMundo").gameObject;
                break;
            case "5. Seleccion personajes":
                CamaraPrincipal();
                OffsetZaldezo offset = Crear<OffsetZaldezo>("OffsetZaldezo");
                offset.offsetPosicion = new Vector3(0, 0.5f, 0);
                offset.offsetEscala = new Vector3(1.2f, 1.2f, 1.2f);
                offset.offsetCara = new Vector2(0.05f, 0);
                // Row pos of botones goes to the selector of that pos: 0 gets the left difficulty
                // buttons and 1 the right ones. Both selectors point at the same OffsetZaldezo
                // object.
                string[][] botones = { new[] { "DificultadIzq1", "DificultadIzq2", "DificultadIzq3" }, new[] { "DificultadDer1", "DificultadDer2", "DificultadDer3" } };
                for (int pos = 0; pos < 2; pos++)
                {
                    ShowCharacters selector = Crear<ShowCharacters>(pos == 0 ? "SelectorIzq" : "SelectorDer");
                    selector.pos = pos;
                    selector.shader = Shader.Find("cosquillas/brushSpriteShader");
                    selector.colorBotonSeleccionado = new Color(1, 0.8f, 0);
                    selector.listaBotones = Imagenes(botones[pos]);
                    selector.objOffsetZaldezo = offset.transform;
                }
                Crear<NavigateSelecCharacter>("NavController");
                Crear<DebugUI>("DebugUI").objTexto = Crear<Text>("TextoDebug").transform;
                break;
            case "0. Loading":
                Crear<LanzarEscenaJuego>("Cargador").objBarra = Crear<Image>("BarraCarga").transform;
                break;
            case "gamePlayScene":
                LlenarPartida();
                break;
            case "6.7. Contador Juego Interfaz":
                Crear<CounterController>("Contador");
                break;
            case "11.CharacterReward":
                CamaraPrincipal();
                Crear<ShowCharacterReward>("Recompensa");
                break;
            case Banco:
                LlenarBanco();
                break;
            default:
                CamaraPrincipal();
                break;
        }
    }

    static void LlenarPartida()
    {
        // The main camera sits at (0, 1, 0) and also carries CameraWin_Controller. Its two targets
        // are 5 units ahead on z, at x -2 and x 2.
        Camera camara = Ubicar(CamaraPrincipal(), 0, 1, 0);
        CameraWin_Controller camaraGanar = camara.gameObject.AddComponent<CameraWin_Controller>();
        camaraGanar.posGanadorIzq = Ubicar(Crear<Transform>("PosCamaraGanaIzq"), -2, 1, 5);
        camaraGanar.posGanadorDer = Ubicar(Crear<Transform>("PosCamaraGanaDer"), 2, 1, 5);

        LoadCharacters cargador = Crear<LoadCharacters>("LOAD_CHARACTERS");
        cargador.cuboDummy = Crear<Transform>("CuboDummy");
        cargador.brushSpriteShader = Shader.Find("cosquillas/brushSpriteShader");
        // The power-up manager and everything else made with Prefab below exists outside the
        // scene. Fields reach these objects, but GameObject.Find does not.
        cargador.powerUpManager = Prefab<PowerUp_Manager>("PowerUp Manager").gameObject;
        cargador.pwUpMngrPos = 5;
        cargador.escalaBrush = 1.5f;

        LienzoManager lienzos = Crear<LienzoManager>("SCRIPT_MANAGER");
        LienzoContainer contenedor = Prefab<LienzoContainer>("LienzoContainer");
        // The canvas container is disabled from the start. Its three confetti objects are also
        // outside the scene.
        contenedor.enabled = false;
        contenedor.confetti01 = Prefab<Transform>("Confetti01");
        contenedor.confetti02 = Prefab<Transform>("Confetti02");
        contenedor.confetti03 = Prefab<Transform>("Confetti03");
        contenedor.offsetConfetti = 2;
        lienzos.objContainer = contenedor.transform;
        Camera camaraLienzo = Prefab<Camera>("CamaraLienzo");
        // LookRotation of -up points the canvas camera straight down.
        camaraLienzo.transform.rotation = Quaternion.LookRotation(Vector3.up * -1);
        lienzos.referenciaCamara = camaraLienzo.transform;
        lienzos.referenciaLienzo = Prefab<Renderer>("Lienzo").transform;
        // The decal template sits at x -1000, far outside any 10 x 10 view that Cuadro paints.
        lienzos.referenciaDecal = Ubicar(Prefab<SpriteRenderer>("Decal"), -1000, 0, 0).transform;
        lienzos.listaBrushes = new List<Transform> { Prefab<SpriteRenderer>("Brush0").transform, Prefab<SpriteRenderer>("Brush1").transform };
        // Two entries, one for each player, both still null.
        lienzos.listaObjetivos = new POJOlienzo[2];
        lienzos.limiteDecalGeneral = 20;

        LoadSceneAssets escenario = Crear<LoadSceneAssets>("loadLevel");
        escenario.background = Crear<Renderer>("Fondo").gameObject;
        escenario.floor = Crear<Renderer>("Suelo").gameObject;
        escenario.misLienzos = new List<LienzoContainer>();

        AudioSource izq = Crear<AudioSource>("audioPersonajeIzq");
        AudioSource der = Crear<AudioSource>("audioPersonajeDer");
        AudioSource baseMundo = Crear<AudioSource>("audioBaseMundo");
        // Only the world music source gets a clip here. The two character sources start without
        // one.
        baseMundo.clip = new AudioClip { name = "musicaMundo", length = 60 };
        for (int i = 0; i < 2; i++)
        {
            AudioManager audio = Crear<AudioManager>(i == 0 ? "ScriptsAudioP1" : "ScriptsAudioP2");
            audio.idPersonaje = i;
            audio.refLienzoManager = lienzos.transform;
            audio.audioPersonaje = i == 0 ? der : izq;
        }

        MostrarPorcentajeUI resultado = Crear<MostrarPorcentajeUI>("UI_MANAGER");
        resultado.objBarraIzq = Crear<Image>("BarraIzq").transform;
        resultado.objBarraDer = Crear<Image>("BarraDer").transform;
        resultado.objLienzoManager = lienzos.transform;
        resultado.mensajeGanador = Crear<Text>("MensajeGanador").transform;
        resultado.winUI = Crear<Image>("WinUI").gameObject;
        // The win screen starts inactive, so GameObject.Find cannot return it until something
        // activates it.
        resultado.winUI.SetActive(false);
        resultado.winUIDelay = 2;
        resultado.myCamera = camaraGanar;
        // UI3 and UI4 are Text objects, so only UI1, UI2 and UI5 come from Imagenes. UI5 also gets
        // a Button.
        Transform[] ui = Imagenes("UI1", "UI2", "UI5");
        resultado.ui1 = ui[0];
        resultado.ui2 = ui[1];
        resultado.ui3 = Crear<Text>("UI3").transform;
        resultado.ui4 = Crear<Text>("UI4").transform;
        resultado.ui5 = ui[2];
        ui[2].gameObject.AddComponent<Button>();
        resultado.musicaGanar = new AudioClip { name = "musicaGanar", length = 20 };
        resultado.personajeGanar = new[] { new AudioClip { name = "personajeGana", length = 2 } };

        // The pause controller shares UI_MANAGER with MostrarPorcentajeUI. A press on UI_MANAGER
        // tries components in order, so a method name that both classes have reaches
        // MostrarPorcentajeUI first.
        MenuPausaController pausa = resultado.gameObject.AddComponent<MenuPausaController>();
        pausa.reStartview = Crear<Image>("VistaReiniciar").gameObject;
        // The restart and exit views both start inactive.
        pausa.reStartview.SetActive(false);
        pausa.exitMessageView = Crear<Image>("VistaSalir").gameObject;
        pausa.exitMessageView.SetActive(false);
        pausa.pj1 = izq;
        pausa.pj2 = der;
        pausa.musicaFondo = baseMundo;
        pausa.vidaLeft = Crear<Image>("VidaIzq").gameObject;
        pausa.vidaRight = Crear<Image>("VidaDer").gameObject;
        pausa.musicOn = new Sprite { name = "musicOn" };
        pausa.musicOff = new Sprite { name = "musicOff" };
        pausa.parlanteOn = new Sprite { name = "parlanteOn" };
        pausa.parlanteOff = new Sprite { name = "parlanteOff" };
        pausa.musicButton = Crear<Image>("BotonMusica").gameObject;
        pausa.parlanteButton = Crear<Image>("BotonParlante").gameObject;
        pausa.myMixer = new AudioMixer { name = "Mezclador" };
    }

    static void LlenarBanco()
    {
        CamaraPrincipal();
        Pintar pintar = Crear<Pintar>("Pintar");
        pintar.limiteDecals = 10;
        // The same decal transform goes to Pintar, to UIControl and to the bench LienzoManager.
        pintar.decal = Ubicar(Prefab<SpriteRenderer>("DecalBanco"), -1000, 0, 0).transform;
        // Two 64 x 64 canvases, each the target of one canvas camera below, so Cuadro paints into
        // them every frame.
        pintar.canvasTexture01 = new RenderTexture(64, 64, 24, RenderTextureFormat.ARGB32) { name = "canvas01" };
        pintar.canvasTexture02 = new RenderTexture(64, 64, 24, RenderTextureFormat.ARGB32) { name = "canvas02" };
        pintar.lienzo01 = Crear<Renderer>("Lienzo01").transform;
        pintar.lienzo02 = Crear<Renderer>("Lienzo02").transform;
        for (int i = 0; i < 2; i++)
        {
            // The floors sit at x -2 and x 2, z 8, scaled 3 x 3. The cameras sit at height 5 over
            // x 0 and x 20, so each one covers x from -5 to 5 or from 15 to 25 on the xz plane.
            MeshCollider piso = Ubicar(Crear<MeshCollider>(i == 0 ? "pisoApintar" : "pisoApintar2"), i == 0 ? -2 : 2, 0, 8);
            piso.sharedMesh = new Mesh();
            piso.transform.localScale = new Vector3(3, 3, 0.1f);
            Camera camara = Ubicar(Crear<Camera>(i == 0 ? "CamaraLienzo01" : "CamaraLienzo02"), i * 20, 5, 0);
            camara.targetTexture = i == 0 ? pintar.canvasTexture01 : pintar.canvasTexture02;
        }

        UIControl control = Crear<UIControl>("UIControl");
        control.decal = pintar.decal;
        control.slider = Crear<Slider>("SliderTamano").transform;
        control.sliderAlfa = Crear<Slider>("SliderAlfa").transform;
        LienzoManager lienzos = Crear<LienzoManager>("LienzoManagerBanco");
        lienzos.referenciaDecal = pintar.decal;
        control.lienzoManager = lienzos.transform;

        Texture2D mascara = new Texture2D(16, 16) { name = "mascara" };
        Color[] pixeles = new Color[256];
        // The first 128 of the 256 pixels are white, which is the first 8 rows of 16 in SetPixels'
        // row order. Half the mask is white.
        for (int i = 0; i < 256; i++) pixeles[i] = i < 128 ? Color.white : Color.black;
        mascara.SetPixels(pixeles);
        // ReadTexture and VerificarPorcentaje share one texture object, not two copies.
        Crear<ReadTexture>("ReadTexture").mask = mascara;
        Crear<VerificarPorcentaje>("VerificarPorcentaje").textura = mascara;
        Crear<DebugUI>("DebugUI").objTexto = Crear<Text>("TextoDebug").transform;
    }
}
