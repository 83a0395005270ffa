/*
 * Lets the player browse characters for one side, left when pos is 0 and right otherwise, and pick
 * a difficulty, storing both in PlayerPrefs. Start loads every Truco, shows one at a random index
 * and writes a default difficulty for both sides. loadNextTruco and loadPreviousTruco destroy the
 * shown instance, step the index with wraparound and show the new Truco. updateVisualCharacter
 * stores the shown id under the side's key before instantiateCharacter builds the model and its
 * face material. Prefabs named in listaModelosZaldezo get the OffsetZaldezo adjustments. botonDif
 * highlights one of three buttons and stores that difficulty.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;

public class ShowCharacters : MonoBehaviour
{
    public Color colorBotonSeleccionado;
    /// <summary>
    /// 0: personaje izquierda y 1: personaje derecha
    /// </summary>
    public int pos;

    private Vector3 posLeftCharacter;
    private Vector3 posRightCharacter;
    private Truco trucoActual;
    private GameObject trucoLoaded;
    /// <summary>
    /// Index into listaTrucos; the next and previous handlers keep it between 0 and Count - 1 by
    /// wrapping.
    /// </summary>
    private int indexTrucoActual;
    private List<Truco> listaTrucos;
    private NavigateSelecCharacter navController;
    public Shader shader;
    public Transform[] listaBotones;
    /// <summary>
    /// Must carry an OffsetZaldezo component whenever a prefab named in listaModelosZaldezo is
    /// loaded.
    /// </summary>
    public Transform objOffsetZaldezo;
    public List<string> listaModelosZaldezo;

    // Start is called before the first frame update
    void Start()
    {
        DebugManager.GetInstancia().AddMensaje("ShowCharacters1:init");

        posLeftCharacter = new Vector3(-5f, -1.5f, 9.6f);
        posRightCharacter = new Vector3(5f, -1.5f, 9.6f);

        listaModelosZaldezo = new List<string>();
        // Only models whose prefab name matches an entry here get the OffsetZaldezo adjustments;
        // the name must match the loaded prefab exactly.
        listaModelosZaldezo.Add("Sphere_First20");

        // Failures while loading or showing are logged through DebugManager instead of ending
        // Start, so the difficulty defaults below are still written. An empty list makes
        // Random.Range(0, 0) return 0, and listaTrucos[0] then throws into this handler.
        try
        {
            listaTrucos = loadAllCharacters();
            // The integer overload excludes the upper bound: with 5 Trucos the index is 0 to 4.
            indexTrucoActual = Random.Range(0, listaTrucos.Count);
            trucoActual = listaTrucos[indexTrucoActual];
            updateVisualCharacter();
        }
        catch (System.Exception e)
        {
            string stack_trace = e.ToString();
            DebugManager.GetInstancia().AddMensaje("ShowCharacters2:"+ stack_trace);
        }

        // Both sides start at difficulty 2 each time Start runs, until botonDif stores another
        // value.
        PlayerPrefs.SetInt("LEFT_CHARACTER_DIFFICULT", 2);
        PlayerPrefs.SetInt("RIGHT_CHARACTER_DIFFICULT", 2);

        DebugManager.GetInstancia().AddMensaje("ShowCharacters3:fin");
    }

    public void loadNextTruco()
    {
        // Unity destroys the object at the end of the frame, so the old instance still exists
        // while the new one is created.
        Object.Destroy(trucoLoaded);
        indexTrucoActual++;
        // With 4 Trucos, stepping from index 3 gives 4, which wraps to 0.
        if(indexTrucoActual >= listaTrucos.Count)
        {
            indexTrucoActual=0;
        }
        trucoActual = listaTrucos[indexTrucoActual];
        updateVisualCharacter();
    }

    public void loadPreviousTruco()
    {
        Object.Destroy(trucoLoaded);
        indexTrucoActual--;
        if (indexTrucoActual < 0)
        {
            // Stepping back from index 0 gives -1, which wraps to the last entry.
            indexTrucoActual = listaTrucos.Count-1;
        }
        trucoActual = listaTrucos[indexTrucoActual];
        updateVisualCharacter();
    }

    private void updateVisualCharacter()
    {
        Vector3 vec = new Vector3();

        if (pos == 0)
        {
            vec = posLeftCharacter;
            // The id is written each time a character is shown, so the stored selection always
            // matches the model on screen.
            PlayerPrefs.SetInt("LEFT_CHARACTER_SELECTED", trucoActual.getIdTruco());
        }
        else
        {
            vec = posRightCharacter;
            PlayerPrefs.SetInt("RIGHT_CHARACTER_SELECTED", trucoActual.getIdTruco());
        }
        instantiateCharacter(trucoActual.getPathModel(), vec, trucoActual.getPathTextureColor(), trucoActual.getPathTextureBnW(), trucoActual.getIdTruco(), pos);
    }

    private void instantiateCharacter(string ruta, Vector3 posCharacter, string pathTextColor, string pathTextBnW, int idTruco,int pos)
    {
        GameObject holder = Resources.Load<GameObject>(ruta);

        Vector3 vec = posCharacter;
        //OffsetZaldezo
        
        if (listaModelosZaldezo.Contains(holder.name))
        {
            // The position is the side's base position plus the offset: left (-5, -1.5, 9.6) plus
            // (0, 0.5, 0) gives (-5, -1, 9.6).
            vec = posCharacter + objOffsetZaldezo.GetComponent<OffsetZaldezo>().offsetPosicion;
            holder.transform.localScale = objOffsetZaldezo.GetComponent<OffsetZaldezo>().offsetEscala;
        }

        trucoLoaded = Instantiate(holder, vec, Quaternion.identity);
        trucoLoaded.name = trucoActual.getName() + idTruco;


        RotacionSelector rt = trucoLoaded.AddComponent<RotacionSelector>();
        rt.velocidad = 0.5f;

        Animator activaAnimacion = trucoLoaded.GetComponent<Animator>();

        // Uses the same "_Controller_Menu" suffix on the model path to find the menu animator
        // controller.
        activaAnimacion.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(ruta + "_Controller_Menu");

        string pathSprite = loadFaceRandomPos();
        string pathMascara = "Textures/Sprites/mascara_Face_v3";
        // Uses the shader assigned in the inspector.
        Material material = new Material(shader);

        Texture texColor = Resources.Load(pathTextColor) as Texture;
        Texture texSprite = Resources.Load(pathSprite) as Texture;
        Texture texMask = Resources.Load(pathMascara) as Texture;

        material.mainTexture = texColor;
        material.SetTexture("_SpriteCara", texSprite);
        material.SetTexture("_MascaraSprite", texMask);

        // Base face offset in UV space; for listed models the OffsetZaldezo value is added, e.g.
        // (-0.235, 0.4) + (0.05, 0) gives (-0.185, 0.4).
        Vector2 offsetCara = new Vector2(-0.235f, 0.4f);

        if (listaModelosZaldezo.Contains(holder.name))
        {
            offsetCara += objOffsetZaldezo.GetComponent<OffsetZaldezo>().offsetCara;

        }

        material.SetTextureOffset("_SpriteCara", offsetCara);


        // The mask offset is fixed and ignores offsetCara, so for listed models the face sprite
        // shifts relative to its mask.
        material.SetTextureOffset("_MascaraSprite", new Vector2(-0.225f, 0.385f));
        material.SetTextureScale("_SpriteCara", new Vector2(0.7f, 0.7f));
        material.SetTextureScale("_MascaraSprite", new Vector2(0.7f, 0.7f));

        Renderer rendRenderer = trucoLoaded.GetComponent<Renderer>();
        rendRenderer.material = material;
        rendRenderer.sharedMaterial = material;

        trucoLoaded.layer = 9;
    }

    private string loadFaceRandomPos()
    {
        CRUDFaces cRUDFaces = new CRUDFaces();
        return cRUDFaces.getRandomFacePositive();
        
    }
    private List<Truco> loadAllUnlockedCharacters()
    {
        CRUDTrucos cRUTrucos = new CRUDTrucos();
        return cRUTrucos.getAllUnlockedCharacters();
    }

    private List<Truco> loadAllCharacters()
    {
        CRUDTrucos cRUTrucos = new CRUDTrucos();
        return cRUTrucos.getAllTrucos();
    }

    private List<Truco> loadAllCharactersByUser(int idUser)
    {
        CRUDTrucos cRUTrucos = new CRUDTrucos();
        return cRUTrucos.getAllTrucosByUser(idUser);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void botonSelDificultad(int boton,int dif)
    {

    }

    /// <summary>
    /// Values above 3 map down by 3, so buttons 1–3 and 4–6 both give difficulties 1–3: 5 gives 2
    /// and highlights listaBotones[1]. A value outside 1 to 6 indexes past the array.
    /// </summary>
    public void botonDif(int boton)
    {
        int dificultad = boton;
        if (boton > 3)
        {
            dificultad = boton - 3;
        }

        // All three buttons are reset to white first, so only the chosen one stays highlighted.
        listaBotones[0].GetComponent<Image>().color = Color.white;
        listaBotones[1].GetComponent<Image>().color = Color.white;
        listaBotones[2].GetComponent<Image>().color = Color.white;

        listaBotones[dificultad - 1].GetComponent<Image>().color = colorBotonSeleccionado;

        if (pos == 0)
        {
            PlayerPrefs.SetInt("LEFT_CHARACTER_DIFFICULT", dificultad);
        }
        else
        {
            PlayerPrefs.SetInt("RIGHT_CHARACTER_DIFFICULT", dificultad);
        }

    }


}
