using UnityEngine;

/// <summary>
/// Holds references to the winner message and the restart confirmation but does nothing with them
/// at start.
/// </summary>
public class HideElementsOnInit : MonoBehaviour
{
    public GameObject mensajeGanador;
    public GameObject mensajeConfirmacionReiniciar;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
