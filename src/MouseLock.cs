using UnityEngine;

/// <summary>
/// Keeps the cursor locked while the level is played. GameManager disables it at death, which frees
/// the cursor so the game-over buttons can be used.
/// </summary>
[System.Serializable]
public class MouseLock : MonoBehaviour
{
    public virtual void Update()
    {
        Screen.lockCursor = true;
    }

    public virtual void OnDisable()
    {
        Screen.lockCursor = false;
    }
}
