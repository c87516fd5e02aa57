/*
 * Follows a goal transform smoothly, shifted toward the mouse position.
 */
using UnityEngine;

public class SmoothCamera : MonoBehaviour
{
    public float smoothingSpeed = 5;
    public Transform goal;

    Transform cam;

    void Start()
    {
        cam = transform; // Caching
        cam.SetParent(null);
    }

    void FixedUpdate()
    {
        // The x offset spans -1 to 1 across the screen width; each fixed step covers
        // smoothingSpeed * fixedDeltaTime of the gap, which is 0.1 at speed 5 and a step of 0.02.
        cam.position = Vector3.Lerp(cam.position, goal.position + new Vector3(Input.mousePosition.x / Screen.width - 0.5f, 0, (Input.mousePosition.y - Screen.height * 0.5f) / Screen.width) * 2, smoothingSpeed * Time.fixedDeltaTime);
    }
}
