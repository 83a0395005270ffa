using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Removes the additive countdown scene three seconds after it starts.
/// </summary>
public class CounterController : MonoBehaviour
{
    private float timeLeft = 3.0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timeLeft -= Time.deltaTime;
        
        if (timeLeft <= 0)
        {
            // Asked once: the script turns itself off so the unload is not requested again while
            // the scene is going away.
            SceneManager.UnloadSceneAsync("6.7. Contador Juego Interfaz");
            enabled = false;
        }
    }
}
