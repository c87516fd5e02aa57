/*
 * Checks buying from the shop with collected coins, refusal without enough coins, breaking the
 * chest by shooting and the bobbing of spawned items. ItemAt finds an item near a floor point at
 * the height where items float. InInventory compares slot items by reference.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
    private static string Coins() => GameObject.Find("Coins").GetComponent<TextMeshProUGUI>().text;

    private static PrefabsItem ItemAt(float x, float z)
    {
        PrefabsItem found = null;
        // Items float at about 1.15 to 1.85, so the 0.5 sphere is placed at 1.5; the last match is
        // kept.
        foreach (Collider c in Physics.OverlapSphere(new Vector3(x, 1.5f, z), 0.5f))
            if (c.GetComponent<PrefabsItem>() is PrefabsItem item) found = item;
        return found;
    }

    private static bool InInventory(Item item)
    {
        foreach (Transform slot in Child(Child(GameObject.Find("Canvas"), "Inventory"), "ItemSlots").transform)
            if (slot.GetComponent<ItemSlot>().currentItem == item) return true;
        return false;
    }

    [Fact]
    public void CoinsPayForAShopItem()
    {
        Load("Tower Level");
        PrefabsItem shopItem = ItemAt(0, 6);
        Item item = shopItem.GetItem();
        // Shop items come from types 12 to 21 and cost 30, shown on their price label.
        Assert.InRange((int)item.itemType, 12, 21);
        Assert.Equal(30, item.price);
        Assert.Equal("30", Child(shopItem.gameObject, "Price").GetComponentInChildren<TextMeshProUGUI>().text);
        Assert.True(Child(shopItem.gameObject, "Price").activeSelf);

        Input.SetAxis("Vertical", 1);
        Frames(0.55f);
        // Partway north the coins read 20; the walk goes on over the shop item, ending at 0 once
        // it is taken.
        Assert.Equal("20", Coins());
        Frames(0.85f);
        Input.SetAxis("Vertical", 0);
        Frames(0.1f);
        Assert.Equal("0", Coins());
        Assert.Null(GameObject.Find("Coin"));
        // Unity's == reports the bought item's object as destroyed.
        Assert.True(shopItem == null);
        Assert.True(InInventory(item));
    }

    [Fact]
    public void TooLittleCashBuysNothing()
    {
        Load("Tower Level");
        PrefabsItem shopItem = ItemAt(0, 6);
        // Placed east of the item, the player walks west across it with 0 coins.
        GameObject.Find("Player").transform.position = new Vector3(2, 0, 6);
        Input.SetAxis("Horizontal", -1);
        Frames(0.6f);
        Assert.True(GameObject.Find("Player").transform.position.x < 0);
        Assert.True(shopItem != null);
        Assert.Equal("0", Coins());
        Assert.False(InInventory(shopItem.GetItem()));
    }

    [Fact]
    public void ShotsBreakTheChestWhichDropsATierOneItem()
    {
        Random.InitState(7);
        Load("Tower Level");
        GameObject chest = GameObject.Find("Chest");
        Assert.False(Child(chest, "HealthBar").activeSelf);

        // Once the camera settles, this point of the screen lies over the chest's floor point.
        Input.mousePosition = new Vector3(Screen.width * 0.8f, Screen.height * 0.3f, 0);
        Input.SetMouseButton(0, true);
        Frames(4);
        Input.SetMouseButton(0, false);
        Assert.False(chest.activeSelf);
        PrefabsItem drop = ItemAt(8.3f, -3.7f);
        // The chest drops a type from 0 to 4 at no price, with its label hidden.
        Assert.InRange((int)drop.GetItem().itemType, 0, 4);
        Assert.Equal(0, drop.GetItem().price);
        Assert.False(Child(drop.gameObject, "Price").activeSelf);
    }

    [Fact]
    public void SpawnedItemsBob()
    {
        Load("Tower Level");
        Assert.Null(GameObject.Find("ShoeSpawner"));
        Transform item = ItemAt(-2, 0).transform;
        Assert.Equal(Item.TypeItem.ShoeWizard, item.GetComponent<PrefabsItem>().GetItem().itemType);
        float top = item.position.y;
        Frames(2.5f);
        float bottom = item.position.y;
        Frames(2.5f);
        Assert.InRange(top, 1.8f, 1.85f);
        // The item sinks from about 1.8 to about 1.15 in 2.5 s and is back up after 5 s.
        Assert.InRange(bottom, 1.15f, 1.2f);
        Assert.InRange(item.position.y, 1.8f, 1.85f);
    }
}
