/*
 * Drives the world and level picker. Start loads world 1 and the world count. loadLevels fills the
 * level buttons with each level's sprite, greys out locked levels by disabling their button and
 * sets the world backdrop. Horizontal swipes or nextWorld/previousWorld move through worlds,
 * wrapping at both ends. Choosing a level stores its scenario id in PlayerPrefs and opens the
 * character selection scene.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectLevel : MonoBehaviour
{
    //Metodo de swipe derecha e izquierda entre mundos
    //Carga de mundos y niveles
    public List<GameObject> levels;
    /// <summary>
    /// Worlds are numbered from 1 up to TOTAL_WORLDS.
    /// </summary>
    private int ID_ACTUAL_WORLD;
    private int TOTAL_WORLDS;
    private List<Level> listaLevels;
    public GameObject backgroundWorld;
    
    
    [Space(10)]
    private Vector2 fingerDown;
    private Vector2 fingerUp;
    public bool detectSwipeOnlyAfterRelease = false;
    public float SWIPE_THRESHOLD = 20f;
    
    void Start()
    {
        ID_ACTUAL_WORLD = 1;
        loadLevels();
        loadTotalWorlds();
    }

    private void Update()
    {
        // fingerUp keeps the touch start point and fingerDown gets the release point. checkSwipe
        // measures the gap between them.
        foreach (Touch touch in Input.touches) {
            if (touch.phase == TouchPhase.Began) {
                fingerUp = touch.position;
                fingerDown = touch.position;
            }

            //Detects swipe after finger is released
            if (touch.phase == TouchPhase.Ended) {
                fingerDown = touch.position;
                checkSwipe();
            }
            
        }
    }

    void loadTotalWorlds()
    {
        CRUDEscenarios cRUDEscenarios = new CRUDEscenarios();
        TOTAL_WORLDS = cRUDEscenarios.getCountMundos();
    }
    
    void loadLevels()
    {
        CRUDEscenarios cRUDEscenarios = new CRUDEscenarios();

        listaLevels = cRUDEscenarios.getLevelsMundo(ID_ACTUAL_WORLD);

        // levels must have at least as many buttons as the world has levels.
        for (var i = 0; i < listaLevels.Count; i++)
        {
            var aux = listaLevels[i];
            
            Sprite spritelevel = Resources.Load<Sprite>(aux.getURLEscenario());

            // A locked level shows its locked sprite, and its Button is disabled so it cannot be
            // picked.
            if (aux.getBloqueado())
            {
                spritelevel = Resources.Load<Sprite>(aux.getURLEscenarioBloqueado());
                levels[i].GetComponent<Button>().enabled = false;
            }
            else
            {
                levels[i].GetComponent<Button>().enabled = true;
            }

            levels[i].GetComponent<Image>().sprite = spritelevel;
            levels[i].SetActive(true);
        }

        // Buttons past this world's levels are hidden, so none keeps another world's level.
        for (var i = listaLevels.Count; i < levels.Count; i++)
        {
            levels[i].SetActive(false);
        }
        
        // Takes the backdrop from the first level, so each world needs at least one level.
        chageBackgroundWorld();
    }

    public void loadSelectCharactersScene(int idLevel)
    {
        //Guardar el id_escenario en preferences
        int idEscenario = listaLevels[idLevel-1].getIdEscenario();
        PlayerPrefs.SetInt("LEVEL_SELECTED", idEscenario);
        
        SceneManager.LoadScene("5. Seleccion personajes");
    }

    public void chageBackgroundWorld()
    {
        Image background_world_image = backgroundWorld.GetComponent<Image>();
        
        Sprite backLevel = Resources.Load<Sprite>(listaLevels[0].getUrlTextureMundo());

        background_world_image.sprite = backLevel;
        
    }

    public void nextWorld()
    {

        ID_ACTUAL_WORLD++;
        
        // With 3 worlds, next from world 3 gives 4, which wraps to 1.
        if (TOTAL_WORLDS < ID_ACTUAL_WORLD)
        {
            ID_ACTUAL_WORLD = 1;
        }
        
        loadLevels();
    }
    
    public void previousWorld()
    {

        ID_ACTUAL_WORLD--;
        
        // Previous from world 1 gives 0, which wraps to TOTAL_WORLDS.
        if (1 > ID_ACTUAL_WORLD)
        {
            ID_ACTUAL_WORLD = TOTAL_WORLDS;
        }
        
        loadLevels();
    }
    
    void checkSwipe() {
        //Check if Vertical swipe
        if (verticalMove() > SWIPE_THRESHOLD*10 && verticalMove() > horizontalValMove()) {
            if (fingerDown.y - fingerUp.y > 0)//up swipe
            {
                OnSwipeUp();
            } else if (fingerDown.y - fingerUp.y < 0)//Down swipe
            {
                OnSwipeDown();
            }
            fingerUp = fingerDown;
        }
        
        // From (100, 500) to (400, 520) the x move is 300, so this counts as a right swipe and
        // goes to the previous world.
        if (horizontalValMove() > SWIPE_THRESHOLD*10 && horizontalValMove() > verticalMove()) {
            if (fingerDown.x - fingerUp.x > 0)//Right swipe
            {
                OnSwipeRight();
            } else if (fingerDown.x - fingerUp.x < 0)//Left swipe
            {
                OnSwipeLeft();
            }
            fingerUp = fingerDown;
        }
        
    }

    float verticalMove() {
        return Mathf.Abs(fingerDown.y - fingerUp.y);
    }
 
    float horizontalValMove() {
        return Mathf.Abs(fingerDown.x - fingerUp.x);
    }

    //////////////////////////////////CALLBACK on swipe
    void OnSwipeUp() {
    }
 
    void OnSwipeDown() {
    }
    /// <summary>
    /// A left swipe goes forward and a right swipe goes back; vertical swipes do nothing.
    /// </summary>
    void OnSwipeLeft()
    {
        nextWorld();
    }
    void OnSwipeRight()
    {
        previousWorld();
    }

}
