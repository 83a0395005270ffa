using UnityEngine;

/// <summary>
/// Power-ups of one player slot. LoadCharacters links it to the slot's brush, and the match result
/// removes it with KillPowerUps.
/// </summary>
public class PowerUp_Manager : MonoBehaviour
{
    // Slot (0 o 1) y escala del brush que sirve este manager
    public int pos;
    public float escalaBrush;

    public void LinkBrush(int pos, float escalaBrush)
    {
        this.pos = pos;
        this.escalaBrush = escalaBrush;
    }

    // Los power ups de este manager salen de la escena
    public void KillPowerUps()
    {
        Destroy(gameObject);
    }
}
