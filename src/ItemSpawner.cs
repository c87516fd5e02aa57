/*
 * Spawns its inspector-set item as a world pickup at its own position on Start, then removes
 * itself.
 */
using UnityEngine;

public class ItemSpawner : MonoBehaviour {

    public Item item;

    private void Start() {
        PrefabsItem.SpawnItem(transform.position, item);
        Destroy(gameObject);
    }
}
