using UnityEngine;

/// <summary>
/// Turns the camera with the drag of a moving touch: yaw from the drag's x, pitch from its y. Shots go
/// through the screen's centre, so this is how the player aims. GameManager disables it at death.
/// </summary>
[System.Serializable]
public class CameraRotation : MonoBehaviour
{
    // Degrees turned per pixel dragged.
    public float speed = 0.1f;
    private float yaw, pitch;

    public virtual void Update()
    {
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            Vector2 drag = Input.GetTouch(0).deltaPosition;
            yaw += drag.x * speed;
            // Dragging up looks up, which is a negative turn about x.
            pitch -= drag.y * speed;
            transform.localRotation = Quaternion.Euler(pitch, yaw, 0);
        }
    }
}
