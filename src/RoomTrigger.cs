/*
 * Trigger that fires once per room entry. A layer 3 collider marks the grandparent room visited
 * and reports this trigger's id through RoomEnter. The trigger then destroys itself so it cannot
 * fire again. The id arrives through ChangeID from RandomSpawnerID.
 */
using UnityEngine;

//get the id of the spawner and give it to the manager
//attach this to the object that will trigger the manager
public class RoomTrigger : MonoBehaviour, IChangeID
{
    public int id;
    public void ChangeID(int newID)
    {
        id = newID;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 3)
        {
            transform.parent.parent.GetComponent<RoomVisited>().SetVisited();
            ProgressionEventSystem.Instance.RoomEnter(id);
            Destroy(this.gameObject);
        }
    }
}
