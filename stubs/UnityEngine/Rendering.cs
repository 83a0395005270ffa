// Stand-in for Unity's graphics, physics, animation and audio classes (UnityEngine): textures as
// pixel arrays, materials that keep what is set on them, a pinhole camera, a raycast against boxes,
// an animator that only keeps its state, and audio sources that only keep time. No renderer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        internal Color[] pixeles;
        internal Color[] Pixeles => pixeles ??= new Color[width * height];
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Ignores format and mipChain; the texture is always a plain array of colours.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        public Color[] GetPixels() => (Color[])Pixeles.Clone();

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] bloque = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(Pixeles, (y + j) * width + x, bloque, j * blockWidth, blockWidth);
            return bloque;
        }

        public void SetPixels(Color[] colors) => Array.Copy(colors, Pixeles, Pixeles.Length);

        /// <summary>Copies the rectangle of RenderTexture.active into this texture at (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Color[] origen = RenderTexture.active.Pixeles;
            for (int j = 0; j < (int)source.height; j++)
                Array.Copy(origen, ((int)source.y + j) * RenderTexture.active.width + (int)source.x,
                    Pixeles, (destY + j) * width + destX, (int)source.width);
        }

        /// <summary>
        /// Empty because SetPixels already writes the array that is read back; Unity's Apply
        /// uploads the changes to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        /// <summary>
        /// Ignores depth and format.
        /// </summary>
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }

        public bool Create() => Pixeles != null;
        public void Release() => pixeles = null;
        public void DiscardContents() => pixeles = null;
    }

    public static class Graphics
    {
        /// <summary>Copies the source's pixels into dest, scaled to its size by the nearest pixel.</summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
            for (int y = 0; y < dest.height; y++)
                for (int x = 0; x < dest.width; x++)
                    dest.Pixeles[y * dest.width + x] = source.Pixeles[y * source.height / dest.height * source.width + x * source.width / dest.width];
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader with that name; Unity returns null when no shader of that name
        /// exists.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        public Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public void SetTextureScale(string name, Vector2 value) => scales[name] = value;
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial;
        private bool propio;

        /// <summary>As in the engine, the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!propio)
                {
                    sharedMaterial = sharedMaterial == null ? new Material((Shader)null) : new Material(sharedMaterial);
                    propio = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                propio = true;
            }
        }

        internal override Component Copiar()
        {
            Renderer copia = (Renderer)base.Copiar();
            copia.propio = false;
            return copia;
        }
    }

    public class Mesh : Object
    {
        /// <summary>
        /// Empty here; Unity's Clear removes the mesh's vertices and triangles.
        /// </summary>
        public void Clear() { }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        /// <summary>
        /// Leaves the mesh untouched; Unity fills it with the renderer's current skinned pose.
        /// </summary>
        public void BakeMesh(Mesh mesh) { }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public RenderTexture targetTexture;

        public static Camera main =>
            Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        /// <summary>A pinhole camera: the ray from its position through the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float t = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 direccion = new Vector3((position.x / Screen.width * 2 - 1) * t * Screen.width / Screen.height,
                (position.y / Screen.height * 2 - 1) * t, 1);
            return new Ray(transform.position, transform.rotation * direccion);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshCollider : Collider
    {
        /// <summary>
        /// Not read by Physics.Raycast, which tests only the transform's box.
        /// </summary>
        public Mesh sharedMesh;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
        public Vector3 point;
        public float distance;
        public Vector2 textureCoord;
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest active collider, taken as the box of its transform (position and scale);
        /// textureCoord is the place on the face it enters.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
            {
                Vector3 centro = c.transform.position, s = c.transform.localScale;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] min = { centro.x - Math.Abs(s.x) / 2, centro.y - Math.Abs(s.y) / 2, centro.z - Math.Abs(s.z) / 2 };
                float[] max = { centro.x + Math.Abs(s.x) / 2, centro.y + Math.Abs(s.y) / 2, centro.z + Math.Abs(s.z) / 2 };
                float entrada = 0, salida = maxDistance;
                int eje = -1;
                for (int i = 0; i < 3; i++)
                {
                    if (d[i] == 0)
                    {
                        if (o[i] < min[i] || o[i] > max[i]) salida = -1;
                        continue;
                    }
                    float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                    if (Math.Min(t1, t2) > entrada) { entrada = Math.Min(t1, t2); eje = i; }
                    salida = Math.Min(salida, Math.Max(t1, t2));
                }
                if (eje < 0 || entrada > salida || entrada >= hitInfo.distance) continue;
                Vector3 p = ray.origin + ray.direction * entrada;
                float[] q = { p.x, p.y, p.z };
                int u = eje == 0 ? 2 : 0, v = eje == 1 ? 2 : 1;
                hitInfo = new RaycastHit
                {
                    collider = c, point = p, distance = entrada,
                    textureCoord = new Vector2((q[u] - min[u]) / (max[u] - min[u]), (q[v] - min[v]) / (max[v] - min[v]))
                };
            }
            return hitInfo.collider != null;
        }
    }

    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        internal string estado;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => name == estado;
        public override string ToString() => estado;
    }

    /// <summary>Keeps the state last played; normalizedTime is the seconds since Play.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        private string estado;
        private float inicio;

        public void Play(string stateName)
        {
            estado = stateName;
            inicio = Time.time;
        }

        /// <summary>
        /// Ignores layerIndex, so every layer reports the same state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { estado = estado, normalizedTime = Time.time - inicio };
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Set by hand, with a default of one second; Unity's length is read-only and comes from
        /// the clip's audio data.
        /// </summary>
        public float length = 1;
    }

    /// <summary>Plays nothing aloud: a clip "plays" for its length in real time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        private float volumen = 1;
        private float inicio = float.MinValue;

        public float volume { get => volumen; set => volumen = Math.Clamp(value, 0, 1); }
        public float time => isPlaying ? Time.realtimeSinceStartup - inicio : 0;
        public bool isPlaying => clip != null && Time.realtimeSinceStartup - inicio < clip.length;
        public void Play() => inicio = Time.realtimeSinceStartup;
    }
}
