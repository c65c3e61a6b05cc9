// Stand-in for the FPS kit's mouse look: turns its transform by the pointer delta times the sensitivity.
using UnityEngine;

public class SmoothMouseLook : MonoBehaviour
{
    public float sensitivity = 4f;

    float yaw, pitch;

    void Awake()
    {
        // Starts from the rotation the view already has.
        Vector3 angles = transform.localRotation.eulerAngles;
        yaw = angles.y;
        pitch = angles.x > 180 ? angles.x - 360 : angles.x;
    }

    public void setPointer(Vector2 pointer)
    {
        yaw += pointer.x * sensitivity;
        pitch = Mathf.Clamp(pitch - pointer.y * sensitivity, -60f, 60f);
        transform.localRotation = Quaternion.Euler(pitch, yaw, 0);
    }
}
