/*
 * Makes a prop that, on death, may drop one free item before the base death handling runs.
 */
using UnityEngine;

public class Chest : Prop
{
    [SerializeField] private float itemSpawnChance;
    protected override void OnDeath()
    {
        if (Random.Range(0f, 1f) < itemSpawnChance)
        {
            // Random.Range with ints excludes 5, so only the first five item types (0 to 4) can
            // drop.
            int type = Random.Range(0, 5);
            Debug.Log("This is item, which drop " + type);
            PrefabsItem.SpawnItem(transform.position, new Item() { itemType = (Item.TypeItem)type, amount = 1, price = 0 }, false);
        }

        base.OnDeath();
    }
}
