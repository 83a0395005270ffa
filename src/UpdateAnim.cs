using UnityEngine;

/// <summary>
/// Class to update MeshCollider to the modified mesh
/// </summary>
public class UpdateAnim : MonoBehaviour
{
    private Mesh meshNuevo;
    // Start is called before the first frame update
    void Start()
    {
        meshNuevo = new Mesh();
    }

    // Update is called once per frame
    void Update()
    {
        actualizarCollider();
    }

    /// <summary>
    /// Bakes the current skinned pose into a mesh each frame so the MeshCollider follows the
    /// animation.
    /// </summary>
    private void actualizarCollider()
    {
        SkinnedMeshRenderer smr2 = GetComponent<SkinnedMeshRenderer>();
        // The collider is cleared first so reassigning the same Mesh object after baking makes it
        // rebuild from the new vertices.
        GetComponent<MeshCollider>().sharedMesh = null;

        // One Mesh is reused every frame instead of allocating a new one.
        meshNuevo.Clear();
        smr2.BakeMesh(meshNuevo);

        GetComponent<MeshCollider>().sharedMesh = meshNuevo;
    }


}
