using UnityEngine;

/// <summary>
/// Draws the radar in the top-right corner with a blip for each enemy (each BoxCollider under
/// enemies) within range of the player, placed by its offset on the ground plane: right is +x, up is
/// +z. GameManager enables it at the start and disables it at death and at level clear.
/// </summary>
[System.Serializable]
public class RadarScript : MonoBehaviour
{
    public Texture radarTexture, blipTexture;
    public GameObject enemies;
    public Transform player;
    public float range = 30;

    public virtual void OnGUI()
    {
        float size = Screen.height * 0.25f;
        Rect radar = new Rect(Screen.width - size - Screen.height * 0.02f, Screen.height * 0.02f, size, size);
        GUI.DrawTexture(radar, radarTexture);
        foreach (Component enemy in enemies.GetComponentsInChildren(typeof(BoxCollider)))
        {
            Vector3 offset = enemy.transform.position - player.position;
            if (offset.x * offset.x + offset.z * offset.z > range * range)
                continue;
            float x = radar.x + size / 2 + offset.x / range * size / 2;
            float y = radar.y + size / 2 - offset.z / range * size / 2;
            GUI.DrawTexture(new Rect(x - size * 0.03f, y - size * 0.03f, size * 0.06f, size * 0.06f), blipTexture);
        }
    }
}
