// Stand-ins for Unity's modules (UnityEngine.UI, UnityEngine.SceneManagement, UnityEngine.Video,
// UnityEngine.Audio) and for the GameToolkit.Localization add-on: what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour { }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public long frame;
        public ulong frameCount;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Stores any name and always returns true; Unity returns false when the mixer exposes no
        /// parameter of that name.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>
    /// A class here, so a scene that does not exist is null; Unity's Scene is a struct that reports
    /// this through IsValid.
    /// </summary>
    public class Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// Loads scenes from the build list that the host gives; the host's sceneLoader fills each scene
    /// with its objects. Loads and unloads asked during a frame happen at its end, in order.
    /// </summary>
    public static class SceneManager
    {
        public static List<string> buildScenes = new List<string>();
        public static Action<Scene> sceneLoader;
        internal static Scene escenaEnCarga;
        static Scene activa;
        static readonly List<Scene> cargadas = new List<Scene>();
        static readonly List<Action> pedidos = new List<Action>();
        static readonly List<AsyncOperation> asincronas = new List<AsyncOperation>();

        public static int sceneCount => cargadas.Count;
        public static Scene GetSceneAt(int index) => cargadas[index];
        public static Scene GetActiveScene() => activa;

        public static void LoadScene(int sceneBuildIndex) => LoadScene(buildScenes[sceneBuildIndex]);
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => pedidos.Add(() => Load(sceneName, mode));

        /// <summary>Progress goes up by a tenth a frame; at 0.9 the scene loads and the operation is done.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation { alTerminar = () => Load(sceneName, mode) };
            asincronas.Add(op);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Scene escena = cargadas.FirstOrDefault(s => s.name == sceneName);
            if (escena == null) return null;
            AsyncOperation op = new AsyncOperation();
            pedidos.Add(() =>
            {
                Descargar(escena);
                op.progress = 1;
                op.isDone = true;
            });
            return op;
        }

        /// <summary>Loads a scene at once, as the editor opens it; the host's start and its open command.</summary>
        public static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (Scene s in cargadas.ToArray()) Descargar(s);
                Time.cargaNivel = Time.time;
            }
            Scene escena = new Scene { name = sceneName, buildIndex = buildScenes.IndexOf(sceneName) };
            cargadas.Add(escena);
            if (mode == LoadSceneMode.Single) activa = escena;
            escenaEnCarga = escena;
            try
            {
                sceneLoader?.Invoke(escena);
            }
            finally
            {
                escenaEnCarga = null;
            }
        }

        static void Descargar(Scene escena)
        {
            foreach (GameObject go in Engine.objetos.Where(o => o.scene == escena).ToArray()) Object.Destroy(go);
            cargadas.Remove(escena);
        }

        internal static void Procesar()
        {
            foreach (AsyncOperation op in asincronas.ToArray())
            {
                op.progress = Math.Min(0.9f, op.progress + 0.1f);
                if (op.progress < 0.9f) continue;
                asincronas.Remove(op);
                pedidos.Add(() =>
                {
                    op.alTerminar();
                    op.progress = 1;
                    op.isDone = true;
                });
            }
            Action[] lista = pedidos.ToArray();
            pedidos.Clear();
            foreach (Action a in lista) a();
        }

        internal static void Vaciar()
        {
            cargadas.Clear();
            pedidos.Clear();
            asincronas.Clear();
            activa = null;
        }
    }
}

namespace GameToolkit.Localization
{
    /// <summary>Stand-in for the GameToolkit.Localization add-on: the current language only.</summary>
    public class Localization
    {
        public static Localization Instance { get; } = new Localization();
        public SystemLanguage CurrentLanguage { get; set; } = Application.systemLanguage;
    }
}
