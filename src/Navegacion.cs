/*
 * Central scene and link navigator: each public method loads a named scene in Single mode or opens
 * an external address. Other scripts reach it through Camera.main, as MostrarPorcentajeUI does for
 * the challenges scene and the main menu. The cinematic and the web, guide, policy and social
 * links choose a target from Localization.Instance.CurrentLanguage. The switches cover Spanish,
 * English and Portuguese only, so any other language does nothing. Social links first try an app
 * URI and then may open a web page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameToolkit.Localization;

public class Navegacion : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void loadGamePlay()
    {
        // The countdown scene is requested additively first, then the loading scene is requested
        // in Single mode.
        loadCountToPlay();
        SceneManager.LoadScene("0. Loading", LoadSceneMode.Single);
    }

    public void loadCountToPlay()
    {
        SceneManager.LoadScene("6.7. Contador Juego Interfaz", LoadSceneMode.Additive);
    }

    public void loadMainMenu()
    {
        SceneManager.LoadScene("2. Menu Principal", LoadSceneMode.Single);
    }

    public void loadChallenges()
    {
        SceneManager.LoadScene("9.2 Alerta Retos info", LoadSceneMode.Single);
    }

    public void loadLevelSelector()
    {
        SceneManager.LoadScene("4. Mundo niveles", LoadSceneMode.Single);
    }

    public void loadAfterTutorial()
    {
        // PlayerPrefs.GetInt gives 0 for a missing key, so the first run goes to the level world
        // and sets the flag. Every later run goes to the main menu.
        if (UnityEngine.PlayerPrefs.GetInt("TUTORIAL_LAUNCHED") == 1)
            loadMainMenu();
        else
        {
            UnityEngine.PlayerPrefs.SetInt("TUTORIAL_LAUNCHED", 1);
            SceneManager.LoadScene("4. Mundo niveles", LoadSceneMode.Single);
        }
    }

    public void loadSelectCharacters()
    {
        SceneManager.LoadScene("5. Seleccion personajes", LoadSceneMode.Single);
    }

    public void loadCinematic()
    {
        // Picks the video scene that matches the current language. For any language other than the
        // three cases, no scene loads.
        switch (Localization.Instance.CurrentLanguage)
        {
            case SystemLanguage.Spanish:
                SceneManager.LoadScene("1. Video_SPA", LoadSceneMode.Single);
                break;
            case SystemLanguage.English:
                SceneManager.LoadScene("1. Video_ENG", LoadSceneMode.Single);
                break;
            case SystemLanguage.Portuguese:
                SceneManager.LoadScene("1. Video_POR", LoadSceneMode.Single);
                break;
        }
    }

    public void loadTutorial()
    {
        SceneManager.LoadScene("12. Tutorial", LoadSceneMode.Single);
    }

    public void loadAbout()
    {
        SceneManager.LoadScene("10. Acerca de", LoadSceneMode.Single);
    }


    public void loadCharacterReward()
    {
        SceneManager.LoadScene("11.CharacterReward", LoadSceneMode.Single);
    }

    public void loadParentsZone()
    {
        SceneManager.LoadScene("7 Padres", LoadSceneMode.Single);
    }

    public void loadGarbeviaWEB()
    {
        switch (Localization.Instance.CurrentLanguage)
        {
            case SystemLanguage.Spanish:
                Application.OpenURL("http://www.juego-es.example/");
                break;
            case SystemLanguage.English:
                Application.OpenURL("http://www.juego-en.example/");
                break;
            case SystemLanguage.Portuguese:
                Application.OpenURL("http://www.juego-pt.example/");
                break;
        }
    }

    public void loadParentsGuide()
    {
        switch (Localization.Instance.CurrentLanguage)
        {
            case SystemLanguage.Spanish:
                Application.OpenURL("http://www.juego-es.example/padres.html");
                break;
            case SystemLanguage.English:
                Application.OpenURL("http://www.juego-en.example/parents.html");
                break;
            case SystemLanguage.Portuguese:
                Application.OpenURL("http://www.juego-pt.example/pais.html");
                break;
        }
    }

    public void loadRecomendar()
    {
        // Opens a single fixed page whatever the language is.
        Application.OpenURL("http://www.juego-es.example/recomendar");
    }

    public void loadPoliticasDeUso()
    {
        switch (Localization.Instance.CurrentLanguage)
        {
            case SystemLanguage.Spanish:
                Application.OpenURL("http://www.juego-es.example/politicas.html");
                break;
            case SystemLanguage.English:
                Application.OpenURL("http://www.juego-en.example/politics.html");
                break;
            case SystemLanguage.Portuguese:
                Application.OpenURL("http://www.juego-pt.example/politice.html");
                break;
        }
    }

    public void loadCosquillasFacebookPage()
    {
        switch (Localization.Instance.CurrentLanguage)
        {
            case SystemLanguage.Spanish:
                // The level time is recorded before the app URI is opened. If the difference
                // afterwards is at most one second, the web profile is also opened.
                float current = Time.timeSinceLevelLoad;
                Application.OpenURL("fb://000000000000001");
                if ((Time.timeSinceLevelLoad - current) <= 1)
                {
                    Application.OpenURL("https://www.facebook.com/juegoes/");
                }
                break;
            case SystemLanguage.English:
                // The same app-then-web sequence as the Spanish case, with the English targets.
                current = Time.timeSinceLevelLoad;
                Application.OpenURL("fb://000000000000002");
                if ((Time.timeSinceLevelLoad - current) <= 1)
                {
                    Application.OpenURL("https://www.facebook.com/JuegoEn/");
                }
                break;
            case SystemLanguage.Portuguese:
                current = Time.timeSinceLevelLoad;
                Application.OpenURL("fb://000000000000003");
                if ((Time.timeSinceLevelLoad - current) <= 1)
                {
                    Application.OpenURL("https://www.facebook.com/Juego-pt-000000000000003/");
                }
                break;
        }
    }

    public void loadCosquillasTwitter()
    {
        switch (Localization.Instance.CurrentLanguage)
        {
            case SystemLanguage.Spanish:
                // The same app-then-web pattern as the Facebook method, using the Twitter app
                // scheme and profile.
                float current = Time.timeSinceLevelLoad;
                Application.OpenURL("twitter://user?user_id=0000000001");
                if ((Time.timeSinceLevelLoad - current) <= 1)
                {
                    Application.OpenURL("https://twitter.com/JuegoEsColor");
                }
                break;
            case SystemLanguage.English:
                current = Time.timeSinceLevelLoad;
                Application.OpenURL("twitter://user?user_id=0000000002");
                if ((Time.timeSinceLevelLoad - current) <= 1)
                {
                    Application.OpenURL("https://twitter.com/JuegoEn");
                }
                break;
            case SystemLanguage.Portuguese:
                current = Time.timeSinceLevelLoad;
                Application.OpenURL("twitter://user?user_id=0000000003");
                if ((Time.timeSinceLevelLoad - current) <= 1)
                {
                    Application.OpenURL("https://twitter.com/JuegoPtColor");
                }
                break;
        }
    }

    public void loadCosquillasInstagram()
    {
        switch (Localization.Instance.CurrentLanguage)
        {
            case SystemLanguage.Spanish:
                // The same pattern again, with the Instagram app scheme; the web page opens when
                // the time difference is at most one second.
                float current = Time.timeSinceLevelLoad;
                Application.OpenURL("instagram://user?username=JuegoEsColor");
                if ((Time.timeSinceLevelLoad - current) <= 1)
                {
                    Application.OpenURL("https://www.instagram.com/juegoes/");
                }
                break;
            case SystemLanguage.English:
                current = Time.timeSinceLevelLoad;
                Application.OpenURL("instagram://user?username=JuegoEn");
                if ((Time.timeSinceLevelLoad - current) <= 1)
                {
                    Application.OpenURL("https://www.instagram.com/JuegoEn/");
                }
                break;
            case SystemLanguage.Portuguese:
                current = Time.timeSinceLevelLoad;
                Application.OpenURL("instagram://user?username=JuegoPt");
                if ((Time.timeSinceLevelLoad - current) <= 1)
                {
                    Application.OpenURL("https://www.instagram.com/JuegoPt");
                }
                break;
        }
    }
}
