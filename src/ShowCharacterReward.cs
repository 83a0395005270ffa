/*
 * Shows the character whose id is stored under the PlayerPrefs key ID_TRUCO_UNLOCKED. Start reads
 * that id and fetches the matching Truco through CRUDTrucos. It then passes the Truco's model and
 * texture paths to instantiateCharacter. That method loads the prefab from Resources at a fixed
 * position and adds a slow RotacionSelector. It also assigns a menu animator controller and builds
 * a material from the colour texture, a random face sprite and a mask. trucoActual must be set
 * before updateVisualCharacter runs, because the instance name and every path come from it.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class ShowCharacterReward : MonoBehaviour
{
    /// <summary>
    /// 0: personaje izquierda y 1: personaje derecha
    /// </summary>
    public int pos;

    private Vector3 posVec;
    private Truco trucoActual;
    private GameObject trucoLoaded;
    private NavigateSelecCharacter navController;
    
    // Start is called before the first frame update
    void Start()
    {
        DynamicGI.UpdateEnvironment();
        posVec = new Vector3(0f,-2.29f, 12f);


        // GetInt returns 0 when the key has never been set, so loadCharacterById then receives 0.
        int idTruco = PlayerPrefs.GetInt("ID_TRUCO_UNLOCKED");
        trucoActual = loadCharacterById(idTruco);
        updateVisualCharacter();
    }

    private void updateRewards()
    {

    }

    private void updateVisualCharacter()
    {
        instantiateCharacter(trucoActual.getPathModel(), posVec, trucoActual.getPathTextureColor(), trucoActual.getPathTextureBnW(), trucoActual.getIdTruco());
        
    }

    private void instantiateCharacter(string ruta, Vector3 posCharacter, string pathTextColor, string pathTextBnW, int idTruco)
    {
        GameObject holder = Resources.Load<GameObject>(ruta);

        trucoLoaded = Instantiate(holder, posCharacter, Quaternion.identity);
        // The name joins the Truco name and its id, e.g. "X" with id 3 gives "X3".
        trucoLoaded.name = trucoActual.getName() + idTruco;

        RotacionSelector rt = trucoLoaded.AddComponent<RotacionSelector>();
        rt.velocidad = 0.5f;

        Animator activaAnimacion = trucoLoaded.GetComponent<Animator>();

        // The controller path is the model path plus a suffix, e.g. "Models/A" gives
        // "Models/A_Controller_Menu".
        activaAnimacion.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(ruta + "_Controller_Menu");

        string pathSprite = loadFaceRandomPos();
        string pathMascara = "Textures/Sprites/mascara_Face_v3";
        Material material = new Material(Shader.Find("cosquillas/brushSpriteShader"));

        // Resources.Load returns null for a path with no asset, and the cast gives null when the
        // asset is not a Texture.
        Texture texColor = Resources.Load(pathTextColor) as Texture;
        Texture texSprite = Resources.Load(pathSprite) as Texture;
        Texture texMask = Resources.Load(pathMascara) as Texture;

        material.mainTexture = texColor;
        material.SetTexture("_SpriteCara", texSprite);
        material.SetTexture("_MascaraSprite", texMask);


        // Sprite and mask share the 0.7 scale, but the mask sits at an offset shifted by (0.01,
        // -0.015) from the sprite: -0.225 - (-0.235) and 0.385 - 0.4.
        material.SetTextureOffset("_SpriteCara", new Vector2(-0.235f, 0.4f));
        material.SetTextureOffset("_MascaraSprite", new Vector2(-0.225f, 0.385f));
        material.SetTextureScale("_SpriteCara", new Vector2(0.7f, 0.7f));
        material.SetTextureScale("_MascaraSprite", new Vector2(0.7f, 0.7f));

        Renderer rendRenderer = trucoLoaded.GetComponent<Renderer>();
        rendRenderer.material = material;
        rendRenderer.sharedMaterial = material;


    }

    private string loadFaceRandomPos()
    {
        CRUDFaces cRUDFaces = new CRUDFaces();
        return cRUDFaces.getRandomFacePositive();

    }
    private Truco loadCharacterById(int idTruco)
    {
        CRUDTrucos cRUTrucos = new CRUDTrucos();
        return cRUTrucos.getTrucoByID(idTruco);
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
}
