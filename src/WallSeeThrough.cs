using UnityEngine;

public class WallSeeThrough : MonoBehaviour
{
    [SerializeField] private LayerMask layerMask;
    private Transform playerTransform;
    void FixedUpdate()
    {
        Vector3 dir = playerTransform.position - transform.position;
        RaycastHit hit;
        if(Physics.Raycast(transform.position, dir, out hit, dir.magnitude, layerMask)){
            HidingWall wall = hit.transform.GetComponent<HidingWall>();
            if (wall != null)
                wall.Hide();
        }
        Debug.DrawRay(transform.position, dir, Color.yellow);
    }
    void Start()
    {
        playerTransform = GameObject.Find("Player").transform;
    }
}
