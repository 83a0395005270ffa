using UnityEngine.SceneManagement;
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Loads the loading scene on its own, which replaces every open scene.
    /// </summary>
    public void loadGamePlay()
    {
        SceneManager.LoadScene("0. Loading", LoadSceneMode.Single);
    }
}
