/*
 * Drives the game from a text script. Main sets the data folder, registers the scene table, loads
 * build scene 0, and then runs each non-blank input line as one command until input ends. Ejecutar
 * turns each command into Escenas.Cuadro frames, touches for Input, a reflection call or a Slider
 * value. The look command prints the loaded scenes and every active object through Describir and
 * Textura. A failing command prints "? " and its message, and the loop goes on.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays the game's scenes from build index 0 and reads commands from standard input,
/// one a line (open, wait, tap, drag, press, slide, look). COLOREAR_DATOS points persistentDataPath
/// and PlayerPrefs at another folder.
/// </summary>
public static class Program
{
    public static void Main()
    {
        string datos = Environment.GetEnvironmentVariable("COLOREAR_DATOS");
        // An unset or empty variable leaves the default data folder in place.
        if (!string.IsNullOrEmpty(datos)) Application.persistentDataPath = datos;
        Escenas.Registrar();
        SceneManager.Load(Escenas.Lista[0], LoadSceneMode.Single);
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            // Splits the line on whitespace, with double quotes keeping spaces. For example, press
            // "Boton Musica" Click gives press, Boton Musica and Click.
            string[] p = Regex.Matches(linea, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
            if (p.Length == 0) continue;
            try
            {
                Ejecutar(p);
            }
            catch (Exception e)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
    }

    static void Ejecutar(string[] p)
    {
        // Numbers use the invariant culture, so decimals always take a dot, as in wait 0.5.
        float F(int i) => float.Parse(p[i], System.Globalization.CultureInfo.InvariantCulture);
        switch (p[0])
        {
            case "open":
                SceneManager.Load(p[1], LoadSceneMode.Single);
                break;
            case "wait":
                // The seconds are rounded to whole 1/30 s frames, so wait 0.5 runs 15 frames and
                // wait 0.01 runs none.
                for (int i = 0; i < Math.Round(F(1) * 30); i++) Escenas.Cuadro();
                break;
            case "tap":
                // A tap is a drag that starts and ends at the same point.
                Dedo(new Vector2(F(1), F(2)), new Vector2(F(1), F(2)));
                break;
            case "drag":
                Dedo(new Vector2(F(1), F(2)), new Vector2(F(3), F(4)));
                break;
            case "press":
                Presionar(p[1], p[2], p.Length > 3 ? p[3] : null);
                break;
            case "slide":
                (GameObject.Find(p[1]) ?? throw new Exception("no object " + p[1])).GetComponent<Slider>().value = F(2);
                break;
            case "look":
                Mirar();
                break;
            default:
                Console.WriteLine("? open SCENE | wait SECONDS | tap X Y | drag X1 Y1 X2 Y2 | press OBJECT METHOD [ARG] | slide OBJECT VALUE | look");
                break;
        }
    }

    /// <summary>A finger goes down at desde, moves over ten frames to hasta and lifts.</summary>
    static void Dedo(Vector2 desde, Vector2 hasta)
    {
        Input.SetTouches(new Touch { position = desde, phase = TouchPhase.Began });
        Escenas.Cuadro();
        // With different endpoints this runs 10 Moved frames, so a drag takes 12 frames in all. A
        // tap skips the loop and takes 2.
        for (int i = 1; desde != hasta && i <= 10; i++)
        {
            Input.SetTouches(new Touch { position = Vector2.Lerp(desde, hasta, i / 10f), phase = TouchPhase.Moved });
            Escenas.Cuadro();
        }
        Input.SetTouches(new Touch { position = hasta, phase = TouchPhase.Ended });
        Escenas.Cuadro();
        // Clearing the touches means later frames see no finger.
        Input.SetTouches();
    }

    /// <summary>As a button does: calls a public method of a component on the object.</summary>
    static void Presionar(string objeto, string metodo, string argumento)
    {
        GameObject go = GameObject.Find(objeto) ?? throw new Exception("no object " + objeto);
        foreach (Component c in go.GetComponents<Component>())
        {
            // Matches by name and number of parameters only. The first component in order that has
            // such a method wins.
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == metodo && x.GetParameters().Length == (argumento == null ? 0 : 1));
            if (m == null) continue;
            // The argument text is converted to the parameter's type, so an int, float or bool
            // parameter takes "3", "0.5" or "true".
            object[] args = argumento == null ? null
                : new[] { Convert.ChangeType(argumento, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
            m.Invoke(c, args);
            return;
        }
        throw new Exception("no method " + metodo + " on " + objeto);
    }

    static void Mirar()
    {
        for (int i = 0; i < SceneManager.sceneCount; i++)
            Console.WriteLine("scene: " + SceneManager.GetSceneAt(i).name + (SceneManager.GetSceneAt(i) == SceneManager.GetActiveScene() ? " (active)" : ""));
        // Only active objects are listed, with their position and rotation, and each component
        // except the Transform.
        foreach (GameObject go in Engine.Objects.Where(o => o.activeSelf))
        {
            Console.WriteLine(go.name + " " + go.transform.position + " " + go.transform.rotation);
            foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
                Console.WriteLine("  " + c.GetType().Name + Describir(c));
        }
    }

    static string Describir(Component c)
    {
        string texto = "";
        switch (c)
        {
            case Text t: texto = $" \"{t.text}\""; break;
            case Image im: texto = FormattableString.Invariant($" sprite={im.sprite} fill={im.fillAmount:F2} color={im.color}"); break;
            case Renderer r when r.sharedMaterial != null:
                // A texture with no name prints its size and white share. For example, an 8 x 8
                // texture with 16 pure white pixels prints 8x8 white=25%.
                texto = " " + string.Join(" ", r.sharedMaterial.textures.Select(x => x.Key + "=" + Textura(x.Value))
                    .Concat(r.sharedMaterial.floats.Select(x => FormattableString.Invariant($"{x.Key}={x.Value}")))); break;
            case AudioSource a: texto = FormattableString.Invariant($" clip={a.clip} playing={a.isPlaying} mute={a.mute} volume={a.volume:F1}"); break;
            case Slider s: texto = FormattableString.Invariant($" value={s.value}"); break;
            case Animator an: texto = " state=" + an.GetCurrentAnimatorStateInfo(0); break;
        }
        if (c is Behaviour b && !b.enabled) texto += " (disabled)";
        // Only the public instance fields declared by the script's own class are listed, not
        // inherited ones.
        foreach (FieldInfo f in c is MonoBehaviour ? c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) : new FieldInfo[0])
        {
            object v = f.GetValue(c);
            // Collections print only their count, such as "3 items". Other values go through
            // invariant conversion.
            texto += $" {f.Name}={(v is ICollection l ? l.Count + " items" : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))}";
            if (v is AudioMixer m) texto += string.Concat(m.values.Select(x => FormattableString.Invariant($" {x.Key}={x.Value}")));
        }
        return texto;
    }

    /// <summary>A texture by its name; one without a name by its size and share of pure white pixels.</summary>
    static string Textura(Texture t) => t is Texture2D t2 && string.IsNullOrEmpty(t2.name)
        ? FormattableString.Invariant($"{t.width}x{t.height} white={100f * t2.GetPixels().Count(c => c.r == 1 && c.g == 1 && c.b == 1) / (t.width * t.height):0.#}%")
        : t?.name;
}
