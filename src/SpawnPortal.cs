/*
 * Detaches from its parent and sets its height to 0.6 plus 0.01 to 0.05.
 */
using UnityEngine;

public class SpawnPortal : MonoBehaviour
{
    void Start()
    {
        transform.parent = null;
        transform.position = new Vector3(transform.position.x, 0.6f+Random.Range(0.01f, 0.05f), transform.position.z);
    }
}
