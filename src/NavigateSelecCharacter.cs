using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Holds the chosen character ids for each side. Both start at 1 every time the scene starts.
/// </summary>
public class NavigateSelecCharacter : MonoBehaviour
{
    public int idLeftCharacter;
    public int idRightCharacter;

    // Start is called before the first frame update
    void Start()
    {
        idLeftCharacter = 1;
        idRightCharacter = 1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void loadGamePlay()
    {
        // Loads the loading scene in Single mode, so this scene and its ids are discarded unless
        // they are stored elsewhere.
        SceneManager.LoadScene("0. Loading", LoadSceneMode.Single);
    }
}
