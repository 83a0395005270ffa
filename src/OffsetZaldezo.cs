using UnityEngine;

/// <summary>
/// Holds inspector-set adjustments applied to models listed in ShowCharacters.listaModelosZaldezo:
/// added to spawn position, replacing scale, and added to the face offset.
/// </summary>
public class OffsetZaldezo : MonoBehaviour
{

    public Vector3 offsetPosicion;
    public Vector3 offsetEscala;
    public Vector2 offsetCara;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
