using UnityEngine;

/// <summary>
/// Contains no behaviour yet.
/// </summary>
public class GUIGameplayController : MonoBehaviour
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
    /// Empty hook. Calling it has no effect.
    /// </summary>
    public void updateController()
    {

    }
}
