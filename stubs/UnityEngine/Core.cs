// Stand-in for the Unity engine's core (UnityEngine): objects and components, the frame loop that
// the host program drives (Engine.Step), coroutines, time, touches, PlayerPrefs, Resources, WWW
// and logging. It is not the engine: only what the game's scripts call, doing the simple real thing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject origen = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copia = new GameObject(origen.name + "(Clone)", true);
            copia.layer = origen.layer;
            copia.tag = origen.tag;
            foreach (Component c in origen.componentes)
            {
                // Components are shallow copies in this stub, so a copied component's fields still
                // point at the original's objects. Unity's Instantiate remaps references inside
                // the copied object to the copy.
                copia.Agregar(c.Copiar());
            }
            copia.transform.position = position;
            copia.transform.rotation = rotation;
            copia.SetActive(origen.activeSelf);
            if (original is GameObject) return copia as T;
            return copia.componentes[origen.componentes.IndexOf((Component)(Object)original)] as T;
        }

        /// <summary>
        /// Destruction happens at once in this stub. Unity's Destroy takes effect only after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null || obj.destroyed) return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (Component c in go.componentes.ToArray()) Engine.Quitar(c);
                Engine.objetos.Remove(go);
            }
            else if (obj is Component c)
            {
                Engine.Quitar(c);
                c.gameObject.componentes.Remove(c);
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.componentes.Where(c => c.gameObject.activeSelf).OfType<T>().ToArray();

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        private bool activo = true;
        private readonly bool esEscena;
        public int layer;
        /// <summary>
        /// Any string is accepted as a tag here. Unity throws when a tag is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public Scene scene { get; }
        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => activo && !destroyed;

        public GameObject(string name) : this(name, true)
        {
            Agregar(new Transform());
        }

        internal GameObject(string name, bool enEscena)
        {
            this.name = name;
            esEscena = enEscena;
            if (enEscena)
            {
                scene = SceneManager.escenaEnCarga ?? SceneManager.GetActiveScene();
                Engine.objetos.Add(this);
            }
        }

        /// <summary>For the host: an object outside every scene, as a prefab asset is in the editor.</summary>
        public static GameObject CreatePrefab(string name)
        {
            GameObject go = new GameObject(name, false);
            go.Agregar(new Transform());
            return go;
        }

        internal void Agregar(Component c)
        {
            c.gameObject = this;
            componentes.Add(c);
            if (c is Transform t) transform = t;
            if (esEscena) Engine.Registrar(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Agregar(c);
            return c;
        }

        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => componentes.OfType<T>().ToArray();

        public void SetActive(bool valor)
        {
            // Only the flag changes. Unity also calls OnEnable or OnDisable on the object's
            // behaviours.
            activo = valor;
        }

        public static GameObject Find(string name) => Engine.objetos.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Copiar() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// No OnEnable or OnDisable is called when this changes, unlike in Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool iniciado;

        public Coroutine StartCoroutine(IEnumerator rutina) => Engine.IniciarCorrutina(this, rutina);

        public void StopCoroutine(Coroutine rutina)
        {
            if (rutina != null) rutina.detenida = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.corrutinas.Where(c => c.dueno == this)) c.detenida = true;
        }

        public static void print(object message) => Debug.Log(message);

        internal override Component Copiar()
        {
            MonoBehaviour copia = (MonoBehaviour)base.Copiar();
            copia.iniciado = false;
            return copia;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float segundos;
        public WaitForSeconds(float seconds) { segundos = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour dueno;
        internal IEnumerator rutina;
        internal object espera;
        internal float hasta;
        internal bool detenida, terminada;
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        internal Action alTerminar;
    }

    /// <summary>
    /// The frame loop, driven by the host: Step runs one frame; Reset empties the world for a test.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objetos = new List<GameObject>();
        internal static List<Component> componentes = new List<Component>();
        internal static List<MonoBehaviour> pendientes = new List<MonoBehaviour>();
        internal static List<Coroutine> corrutinas = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The live objects of every loaded scene, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => objetos;

        public static void Step(float seconds)
        {
            Time.Avanzar(seconds);
            for (int i = 0; i < pendientes.Count;)
            {
                MonoBehaviour m = pendientes[i];
                if (m.enabled && m.gameObject.activeSelf)
                {
                    pendientes.RemoveAt(i);
                    m.iniciado = true;
                    Llamar(m, "Start");
                }
                else i++;
            }
            foreach (MonoBehaviour m in Vivos()) Llamar(m, "Update");
            foreach (Coroutine c in corrutinas.ToArray())
            {
                if (Lista(c)) Paso(c);
            }
            foreach (MonoBehaviour m in Vivos()) Llamar(m, "LateUpdate");
            SceneManager.Procesar();
        }

        public static void Reset()
        {
            foreach (GameObject go in objetos.ToArray()) Object.Destroy(go);
            corrutinas.Clear();
            SceneManager.Vaciar();
            Time.timeScale = 1;
            Input.SetTouches();
        }

        static IEnumerable<MonoBehaviour> Vivos() =>
            componentes.OfType<MonoBehaviour>().Where(m => m.iniciado).ToArray()
                .Where(m => !m.destroyed && m.enabled && m.gameObject.activeSelf);

        internal static void Registrar(Component c)
        {
            componentes.Add(c);
            if (c is MonoBehaviour m) pendientes.Add(m);
        }

        internal static void Quitar(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour m && m.iniciado) Llamar(m, "OnDestroy");
            componentes.Remove(c);
            if (c is MonoBehaviour p) pendientes.Remove(p);
        }

        static void Llamar(MonoBehaviour m, string mensaje)
        {
            Type tipo = m.GetType();
            if (!metodos.TryGetValue((tipo, mensaje), out MethodInfo metodo))
            {
                metodo = tipo.GetMethod(mensaje, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                metodos[(tipo, mensaje)] = metodo;
            }
            try
            {
                metodo?.Invoke(m, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Coroutine IniciarCorrutina(MonoBehaviour dueno, IEnumerator rutina)
        {
            Coroutine c = new Coroutine { dueno = dueno, rutina = rutina };
            corrutinas.Add(c);
            Paso(c);
            return c;
        }

        static bool Lista(Coroutine c)
        {
            switch (c.espera)
            {
                case WaitForSeconds _: return Time.time >= c.hasta;
                case Coroutine hija: return hija.terminada;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void Paso(Coroutine c)
        {
            bool sigue = false;
            if (!c.detenida && !c.dueno.destroyed && c.dueno.gameObject.activeSelf)
            {
                try
                {
                    sigue = c.rutina.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            if (!sigue || c.detenida)
            {
                c.terminada = true;
                corrutinas.Remove(c);
                return;
            }
            c.espera = c.rutina.Current;
            if (c.espera is WaitForSeconds w) c.hasta = Time.time + w.segundos;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad => time - cargaNivel;
        internal static float cargaNivel;

        internal static void Avanzar(float segundos)
        {
            deltaTime = segundos * timeScale;
            time += deltaTime;
            // Grows by the stepped seconds rather than by wall-clock time as in Unity.
            realtimeSinceStartup += segundos;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 x 720 and writable. Unity reports the real screen size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class Application
    {
        /// <summary>Where the database copy and PlayerPrefs live; the host or a test sets it.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(datos).FullName;
            // Settable in this stub. In Unity, persistentDataPath is read-only.
            set => datos = value;
        }
        static string datos = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "colorear");
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/');
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
                {
                    case "es": return SystemLanguage.Spanish;
                    case "en": return SystemLanguage.English;
                    case "pt": return SystemLanguage.Portuguese;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>
        /// Only prints the URL. Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    /// <summary>Integer preferences kept in PlayerPrefs.txt under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static string ruta;
        static Dictionary<string, int> valores;

        static Dictionary<string, int> Valores()
        {
            string archivo = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            if (archivo != ruta)
            {
                ruta = archivo;
                valores = File.Exists(archivo)
                    ? File.ReadAllLines(archivo).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
            return valores;
        }

        public static int GetInt(string key) => Valores().TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Valores()[key] = value;
            // The whole file is rewritten on every SetInt. Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllLines(ruta, valores.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>Reads a local file; "jar:file://A!/B" is the file B in folder A.</summary>
    public class WWW
    {
        public byte[] bytes { get; }
        public bool isDone => true;

        public WWW(string url)
        {
            string ruta = url;
            if (url.StartsWith("jar:file://"))
            {
                string[] partes = url.Substring("jar:file://".Length).Split("!/", 2);
                ruta = Path.Combine(partes[0], partes[1]);
            }
            // The file is read at once and isDone is always true. A missing file gives empty
            // bytes, where Unity's WWW reports an error.
            bytes = File.Exists(ruta) ? File.ReadAllBytes(ruta) : new byte[0];
        }
    }

    /// <summary>
    /// Finds a placeholder file under the output's Resources folder by path and gives a blank asset of
    /// the asked type, or of the type its extension tells; a missing path gives null.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, null);

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        static Object Load(string path, Type tipo)
        {
            string carpeta = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
            string nombre = Path.GetFileName(path);
            string archivo = Directory.Exists(carpeta) && nombre != ""
                ? Directory.GetFiles(carpeta, nombre + ".*").FirstOrDefault() : null;
            if (archivo == null) return null;
            switch (Path.GetExtension(archivo))
            {
                case ".prefab": tipo ??= typeof(GameObject); break;
                case ".wav": tipo ??= typeof(AudioClip); break;
                case ".controller": tipo ??= typeof(RuntimeAnimatorController); break;
                default: tipo ??= typeof(Texture2D); break;
            }
            string clave = path + "|" + tipo.Name;
            if (!cache.TryGetValue(clave, out Object asset))
            {
                if (tipo == typeof(GameObject))
                {
                    GameObject modelo = GameObject.CreatePrefab(nombre);
                    modelo.AddComponent<Animator>();
                    modelo.AddComponent<SkinnedMeshRenderer>();
                    asset = modelo;
                }
                else if (tipo == typeof(Texture) || tipo == typeof(Texture2D)) asset = new Texture2D(8, 8);
                else asset = (Object)Activator.CreateInstance(tipo);
                asset.name = nombre;
                cache[clave] = asset;
            }
            return asset;
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Touches are set by the host each frame; the mouse follows the first touch.</summary>
    public static class Input
    {
        static Touch[] toques = new Touch[0];
        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches => (Touch[])toques.Clone();
        public static int touchCount => toques.Length;
        public static Touch GetTouch(int index) => toques[index];

        public static bool GetMouseButton(int button) =>
            button == 0 && toques.Length > 0 && toques[0].phase != TouchPhase.Ended && toques[0].phase != TouchPhase.Canceled;

        public static bool GetMouseButtonUp(int button) =>
            button == 0 && toques.Length > 0 && (toques[0].phase == TouchPhase.Ended || toques[0].phase == TouchPhase.Canceled);

        public static void SetTouches(params Touch[] touches)
        {
            toques = touches;
            if (touches.Length > 0) mousePosition = touches[0].position;
        }
    }
}
