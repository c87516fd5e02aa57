/*
 * Carries equipment and coins across scene loads. The singleton survives loads, Save snapshots
 * five item lists and the coin balance, and OnLevelWasLoaded writes them back, refreshes three UI
 * views and reapplies every item's effect. SetEquipment must have supplied the live references,
 * and Save must have run before a restoring level loads, because allList only exists after Save.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveEquipment : MonoBehaviour
{
    private Equipment equipment;
    private RuneSlot runeItem;
    private InventorySlot inventorySlot;
    private UIEquipment uIEquipment;
    private static SaveEquipment _instance;

    public static SaveEquipment Instance
    {
        get
        {
           return _instance;
        }
    }

    /// <summary>
    /// Fixed order: 0 item list, 1 equipped items, 2 to 4 the runes of wands one, two and three;
    /// OnLevelWasLoaded reads it by these indices.
    /// </summary>
    private List<List<Item>> allList;

    private Cash cash;
    private int currentCoins;

    private void Awake() {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SetEquipment(Equipment equipment, RuneSlot runeItem, InventorySlot inventorySlot, UIEquipment uIEquipment, Cash cash) {
        this.equipment = equipment;
        this.runeItem = runeItem;
        this.inventorySlot = inventorySlot;
        this.uIEquipment = uIEquipment;
        this.cash = cash;
    }
    
    public void Save()
    {
            allList = new List<List<Item>>();
            allList.Add(equipment.GetItemList());
            allList.Add(equipment.GetItemEquip());
            allList.Add(equipment.GetRuneEquipFirstWand());
            allList.Add(equipment.GetRuneEquipSecondWand());
            allList.Add(equipment.GetRuneEquipThirdWand());

            currentCoins = cash.GetCurrentCashValue();
    }

    public void OnLevelWasLoaded(int level)
    {
        // Unity passes the build index; levels 0, 1 and 5 skip the restore entirely.
        if (level > 1 && level != 5)
        {
            equipment.SetItemList(allList[0]);
            equipment.SetItemEquip(allList[1]);
            equipment.SetRuneEquipFirstWand(allList[2]);
            equipment.SetRuneEquipSecondWand(allList[3]);
            equipment.SetRuneEquipThirdWand(allList[4]);

            inventorySlot.RefreshImages();
            runeItem.RefreshImages();
            uIEquipment.RefreshEquipmentItems();

            foreach (var item in allList[1])
            {
                equipment.AbilityItem(item);
            }

            // activeWand is set to each wand before its runes go through AbilityItem, then
            // returned to 1 so wand one is active after loading.
            Equipment.activeWand = 1;
            foreach (var item in allList[2])
            {
                equipment.AbilityItem(item);
            }
            
            Equipment.activeWand = 2;
            foreach (var item in allList[3])
            {
                equipment.AbilityItem(item);
            }
            
            Equipment.activeWand = 3;
            foreach (var item in allList[4])
            {
                equipment.AbilityItem(item);
            }

            Equipment.activeWand = 1;
            
            // SetCash does not redraw, so the coin label keeps its old text until the next coin
            // change.
            cash.SetCash(currentCoins);
        }
    }
}
