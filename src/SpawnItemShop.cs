/*
 * Spawns one shop item of a random type at this spot, priced by asking a temporary Item of that
 * type for GetPrice.
 */
using UnityEngine;

public class SpawnItemShop : MonoBehaviour
{
    void Start()
    {
        int type = Random.Range(12, 22); // 12-21
        int price = new Item { itemType = (Item.TypeItem) type, amount = 1 }.GetPrice();
        PrefabsItem.SpawnItem(transform.position, new Item { itemType = (Item.TypeItem) type, amount = 1, price = price }, true);
    }
}
