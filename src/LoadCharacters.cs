/*
 * Builds the two fighters in the scene from the character ids stored in PlayerPrefs. For each id
 * it looks up a Truco record, then instantiates its prefab from Resources and adds rotation,
 * collider, animation and face components. It also gives the character a new material from
 * brushSpriteShader. Each character's textures are registered in the LienzoManager on
 * SCRIPT_MANAGER, in the slot given by pos. A PowerUp_Manager clone is then placed on the matching
 * side and linked to that slot.
 */
using System;
using AssemblyCSharp;
using UnityEngine;


public class LoadCharacters : MonoBehaviour
{
    public Transform cuboDummy;
    
    public Vector3 posCharacterRight;
    public Vector3 posCharacterLeft;
    
    public Shader brushSpriteShader;

    public GameObject powerUpManager;
    [Range(3f, 7f)] public float pwUpMngrPos;

    /// <summary>
    /// These defaults are overwritten in Start; PlayerPrefs.GetInt returns 0 when the key is
    /// absent.
    /// </summary>
    private int ID_TRUCO_LEFT = 1;
    private int ID_TRUCO_RIGHT = 1;
    /// <summary>
    /// Numbers each character built: the name suffix takes the value before the increment and
    /// SpriteCara.ID_TRUCO takes the value after it. The first character is therefore "_0" with
    /// ID_TRUCO 1.
    /// </summary>
    private int CONTADOR_MODELOS;

    public float escalaBrush = 0.3f;
    
    void Start()
    {
        posCharacterRight = new Vector3(3, 0, 9);
        posCharacterLeft = new Vector3(-3, 0, 9);

        loadUserPrefs();

        Truco t = loadCharacaterbyId(ID_TRUCO_LEFT);
        Truco t2 = loadCharacaterbyId(ID_TRUCO_RIGHT);
        
        // The right character is built first with pos 0, and the left one with pos 1. pos picks
        // the lienzo slot, the power-up side and the audio object used by AnimationManager.
        instantiateCharacter(t2.getPathModel(), posCharacterRight, t2.getPathTextureColor(),t2.getPathTextureBnW(), t2.getIdTruco(), 0, powerUpManager);  
        instantiateCharacter(t.getPathModel(), posCharacterLeft, t.getPathTextureColor(),t.getPathTextureBnW(), t.getIdTruco(), 1, powerUpManager);
    }

    void loadUserPrefs()
    {
        ID_TRUCO_LEFT = PlayerPrefs.GetInt("LEFT_CHARACTER_SELECTED");
        ID_TRUCO_RIGHT = PlayerPrefs.GetInt("RIGHT_CHARACTER_SELECTED");
    }

    Truco loadCharacterRandom()
    {
        CRUDTrucos cRUDTrucos = new CRUDTrucos();
        
        return cRUDTrucos.getTrucoRandom();
        
    }

    Truco loadCharacaterbyId(int idTruco)
    {
        CRUDTrucos cRUDTrucos = new CRUDTrucos();
        
        return cRUDTrucos.getTrucoByID(idTruco);
    }
    
    void instantiateCharacter(String ruta, Vector3 posCharacter, string pathTextColor, String pathTextBnW, int idTruco, int pos, GameObject powUpManager)
    {
        GameObject prefab = Resources.Load<GameObject>(ruta);
        
        /*Instanciamos el modelo en una posición especificada*/
        GameObject personaje = Instantiate(prefab, posCharacter, Quaternion.identity);
        personaje.name += "_" + CONTADOR_MODELOS;
        CONTADOR_MODELOS++;
        
        
        /*Le añadimos al personaje instanciado los scripts necesarios para rotar y saber cuando darle la vuelta*/
        Rotacion rotacion = personaje.AddComponent<Rotacion>();
        rotacion.velocidad = 0.5f;
        MeshCollider meshCollider = personaje.AddComponent<MeshCollider>();
        UpdateAnim updateAnim = personaje.AddComponent<UpdateAnim>();

        SpriteCara spriteCara = personaje.AddComponent<SpriteCara>();
        spriteCara.ID_TRUCO = CONTADOR_MODELOS;
        AnimationManager aM = personaje.AddComponent<AnimationManager>();
        aM.idTruco = idTruco;
        aM.idPersonaje = pos;

        //Asignamos un controlador u otro en función del modelo
        Animator animator = personaje.GetComponent<Animator>();
        // Each prefab path needs a controller beside it, named with the path plus "_Controller".
        animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(ruta + "_Controller");
        
        //Asignamos un sprite negativo aleatorio a la mascara
        String pathFaceNeg = loadFaceRandomNeg();
        String pathMascaraFace = "Textures/Sprites/mascara_Face_v3";
        
        Material mat = new Material(brushSpriteShader);
        Renderer rend = personaje.GetComponent<Renderer>();
        // The same new material goes into both properties, so this renderer does not keep a
        // separate instance.
        rend.material = mat;
        rend.sharedMaterial = mat;
        
        //Configuramos lo necesario en elLienzoManager (Ruta modelo, textura 512)
        configLienzoManager(personaje.transform, pathTextColor, pathTextBnW, pathFaceNeg, pathMascaraFace, pos, escalaBrush);

        Vector3 pwUpMngrPosition = Vector3.zero;
        
        // pos 0 puts the clone at minus pwUpMngrPos on x and pos 1 at plus pwUpMngrPos; y and z
        // come from the template. With 5, pos 0 lands at x = -5. Any other pos leaves it at the
        // origin.
        switch(pos){

            case 0: 
                pwUpMngrPosition = new Vector3(-pwUpMngrPos, powUpManager.transform.position.y, powUpManager.transform.position.z);
                break;       
            case 1: 
                pwUpMngrPosition = new Vector3(pwUpMngrPos, powUpManager.transform.position.y, powUpManager.transform.position.z);
                break;
        }
        
        GameObject powerUpManagerClone =  Instantiate(powUpManager, pwUpMngrPosition, Quaternion.identity);
        
        powerUpManagerClone.name = "PowerUp Manager " + pos;

        powerUpManagerClone.GetComponent<PowerUp_Manager>().LinkBrush(pos, escalaBrush);
    }

    /// <summary>
    /// Maps 1, 2 and 3 to 0.5, 0.25 and 0.125; any other level gives 0.2.
    /// </summary>
    float obtenerDificultad(int dif)
    {
        switch(dif){

            case 1: 
                return 0.5f;
            
            case 2: 
                return 0.25f;
            
            case 3: 
                return 0.125f;
        }

        return 0.2f;
    }
    String loadFaceRandomPos()
    {
        CRUDFaces cRUDFaces = new CRUDFaces();

        return cRUDFaces.getRandomFacePositive();
    }

    String loadFaceRandomNeg()
    {
        CRUDFaces cRUDFaces = new CRUDFaces();

        return cRUDFaces.getRandomFaceNegative();
    }
    
    void configLienzoManager(Transform model, String pathTextColor, String pathTextBnW, String pathSpriteFace, String pathMascaraFace, int pos, float escalaBrush)
    {

        //Cargar las texturas a usar como pojo y añadir a una lista
        Texture modelTexture = Resources.Load(pathTextColor) as Texture;
        // Resources.Load returns null for a missing path, and "as Texture" gives null for a
        // non-texture, so a bad path passes null into the POJO.
        Texture modelTextureBnW = Resources.Load(pathTextBnW) as Texture;
        Texture negra = Resources.Load("Textures/General/textNegra512") as Texture;
        Texture spriteTextFace= Resources.Load(pathSpriteFace) as Texture;
        Texture mascaraText = Resources.Load(pathMascaraFace) as Texture;
        
        GameObject marcador = GameObject.Find("SCRIPT_MANAGER");
        LienzoManager lienzoM = marcador.GetComponent<LienzoManager>();
        
        POJOlienzo pojoLienzo = new POJOlienzo(model, modelTexture, modelTextureBnW, negra, spriteTextFace, mascaraText, escalaBrush);
        
        
        // Writes into an existing slot, so listaObjetivos must already hold an entry at index pos
        // (0 and 1).
        lienzoM.listaObjetivos[pos] = pojoLienzo;
        
    }

    
    void Update()
    {
      
    }

}
