/*
 * Copies the main camera's rotation once at Start; later camera turns are not followed.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        transform.rotation = Camera.main.transform.rotation;
    }
}
