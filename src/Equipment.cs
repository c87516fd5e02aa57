/*
 * Keeps a bag list of items, four gear slots and three wands with four rune slots each. Empty
 * slots hold an Item of type EmptySlot instead of null, so each slot list keeps four entries and
 * callers test itemType. Wear methods take an item out of a given Equipment's bag and put it into
 * the first empty slot. RemoveItemEquip and RemoveRuneEquip hand the removed item back for the
 * caller to return with AddItem. The static activeWand, shared by all instances, picks the wand
 * used by WearRune and the no-argument GetRuneEquip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Equipment : MonoBehaviour
{
    /// <summary>
    /// Raised after every AddItem or RemoveItem call with the item passed in, even when nothing
    /// matched.
    /// </summary>
    public event EventHandler<Item> OnItemListChanged;
    public event EventHandler<Item> OnItemListEquip;
    public event EventHandler<Item> OnRuneListEquip;
    /// <summary>
    /// Effect callbacks are set by the constructor and called directly by UseItem, AbilityItem,
    /// RemoveItemEquip and RemoveRuneEquip. The rune callback also receives the wand number.
    /// </summary>
    Action<Item> useItemAction;
    Action<Item> abilityItemAction;
    Action<Item> unEquipItemAction;
    Action<Item, int> unEquipRuneAction;
    
     private List<Item> itemList;
    private List<Item> itemEquip;
    private List<Item> runeEquipFirstWand;
    private List<Item> runeEquipSecondWand;
    private List<Item> runeEquipThirdWand;
    /// <summary>
    /// Wand number 1, 2 or 3. Any other value makes WearRune do nothing and GetRuneEquip fall back
    /// to the first wand.
    /// </summary>
    public static int activeWand = 1;
    
    /// <summary>
    /// Fills every gear slot and every wand's rune slots with fresh EmptySlot items, four of each,
    /// so index lookups 0 to 3 are valid from the start.
    /// </summary>
    public Equipment(Action<Item> useItemAction, Action<Item> abilityItemAction, Action<Item> unEquipItemAction, Action<Item, int> unEquipRuneAction)
    {
        this.useItemAction = useItemAction;
        this.abilityItemAction = abilityItemAction;
        this.unEquipItemAction = unEquipItemAction;
        this.unEquipRuneAction = unEquipRuneAction;
        itemList = new List<Item>();
        itemEquip = new List<Item>();
        runeEquipFirstWand = new List<Item>();
        runeEquipSecondWand = new List<Item>();
        runeEquipThirdWand = new List<Item>();
        
        runeEquipFirstWand.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });
        runeEquipFirstWand.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });
        runeEquipFirstWand.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });
        runeEquipFirstWand.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });

        runeEquipSecondWand.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });
        runeEquipSecondWand.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });
        runeEquipSecondWand.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });
        runeEquipSecondWand.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });
        
        runeEquipThirdWand.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });
        runeEquipThirdWand.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });
        runeEquipThirdWand.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });
        runeEquipThirdWand.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });

        itemEquip.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });
        itemEquip.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });
        itemEquip.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });
        itemEquip.Add(new Item { itemType = Item.TypeItem.EmptySlot, amount = 1 });
    }

    public void AddItem(Item item)
    {
        // Stackable items merge by type: the amount is added to every bag entry of that type, so 3
        // potions plus 2 gives one entry of 5. The passed object itself is appended only when no
        // entry matched.
        if (item.IsStackable())
        {
            bool itemAlreadyInInventory = false;
            foreach (Item inventoryItem in itemList)
            {
                if (inventoryItem.itemType == item.itemType)
                {
                    inventoryItem.amount += item.amount;
                    itemAlreadyInInventory = true;
                }
            }
            if (!itemAlreadyInInventory)
            {
                itemList.Add(item);    
            }
        }
        else
        {
            // Non-stackable items always get their own entry, even if the same type is already
            // held.
            itemList.Add(item);
        }
        OnItemListChanged?.Invoke(this,item);
    }

    public void RemoveItem(Item item)
    {
        // Subtracts the amount from every entry of that type and drops the last matching one once
        // it reaches zero or below. For example, 5 minus 2 leaves 3 in the bag, and 3 minus 3
        // removes the entry.
        if (item.IsStackable())
        {
            Item itemInInventory = null;
            foreach(Item inventoryItem in itemList)
            {
                if (inventoryItem.itemType == item.itemType)
                {
                    inventoryItem.amount -= item.amount;
                    itemInInventory = inventoryItem;
                }
            }
            if (itemInInventory != null && itemInInventory.amount <= 0)
            {
                itemList.Remove(itemInInventory);
            }
        }
        else
        {
            // List.Remove matches by Equals; if nothing matches, the list is unchanged but the
            // event still fires.
            itemList.Remove(item);
        }
        OnItemListChanged?.Invoke(this,item);
    }

    public void UseItem(Item item)
    {
        useItemAction(item);
    }

    public void AbilityItem(Item item)
    {
        abilityItemAction(item);
    }

    public void WearRune(Item item, Equipment eq)
    {
        Debug.Log("Wear rune");

        // i tracks the slot index because foreach gives none. The return right after the write
        // ends the enumeration, so the loop never continues over the list it just changed.
        int i = 0;
        // Only the active wand is filled. If it has no EmptySlot entry, the item stays in eq's bag
        // and no event is raised.
        switch (activeWand)
        {
            case 1:
                foreach (Item itemequip in runeEquipFirstWand)
                {
                    if (itemequip.itemType == Item.TypeItem.EmptySlot)
                    {
                        runeEquipFirstWand[i] = item;
                        eq.RemoveItem(item);
                        OnRuneListEquip?.Invoke(this, item);
                        return;
                    }
                    i++;
                }

                break;
            case 2:
                foreach (Item itemequip in runeEquipSecondWand)
                {
                    if (itemequip.itemType == Item.TypeItem.EmptySlot)
                    {
                        runeEquipSecondWand[i] = item;
                        eq.RemoveItem(item);
                        OnRuneListEquip?.Invoke(this, item);
                        return;
                    }
                    i++;
                }

                break;
            case 3:
                foreach (Item itemequip in runeEquipThirdWand)
                {
                    if (itemequip.itemType == Item.TypeItem.EmptySlot)
                    {
                        runeEquipThirdWand[i] = item;
                        eq.RemoveItem(item);
                        OnRuneListEquip?.Invoke(this, item);
                        return;
                    }
                    i++;
                }

                break;
        }
    }

    public void WearItem(Item item, Equipment eq)
    {
        // Same first-empty-slot search as WearRune, over the four gear slots; with all four taken,
        // the call changes nothing.
        int i = 0;
        foreach (Item itemequip in itemEquip)
        {
            if(itemequip.itemType == Item.TypeItem.EmptySlot)
            {
                itemEquip[i] = item;
                eq.RemoveItem(item);
                OnItemListEquip?.Invoke(this,item);
                return;
            }
            i++;
        }
    }

    /// <summary>
    /// The getters return the live lists, so a caller's edits change this inventory directly. The
    /// setters replace the list reference outright.
    /// </summary>
    public List<Item> GetItemList()
    {
        return itemList;
    }

    public void SetItemList(List<Item> itemList)
    {
        this.itemList = itemList;
    }

    public List<Item> GetItemEquip()
    {
        return itemEquip;
    }
    public Item GetItemEquip(int id)
    {
        return itemEquip[id];
    }

    public void SetItemEquip(List<Item> itemEquip)
    {
        this.itemEquip = itemEquip;
    }

    public List<Item> GetRuneEquip()
    {
        switch(activeWand)
        {
            case 1:
                return runeEquipFirstWand;
            case 2:
                return runeEquipSecondWand;
            case 3:
                return runeEquipThirdWand;
        }
        return runeEquipFirstWand;
    }
    
    /// <summary>
    /// Argument order is slot index first and wand second, the reverse of RemoveRuneEquip. An id
    /// outside 0 to 3 throws from the list indexer.
    /// </summary>
    public Item GetRuneEquip(int id, int idWand)
    {
        switch(idWand)
        {
            case 1:
                return runeEquipFirstWand[id];
            case 2:
                return runeEquipSecondWand[id];
            case 3:
                return runeEquipThirdWand[id];
        }
        return runeEquipFirstWand[id];
    }
    
    public List<Item> GetRuneEquipFirstWand()
    {
        return runeEquipFirstWand;
    }

    public List<Item> GetRuneEquipSecondWand()
    {
        return runeEquipSecondWand;
    }

    public List<Item> GetRuneEquipThirdWand()
    {
        return runeEquipThirdWand;
    }

    public void SetRuneEquipFirstWand(List<Item> runeEquipFirstWand)
    {
        this.runeEquipFirstWand = runeEquipFirstWand;
    }

    public void SetRuneEquipSecondWand(List<Item> runeEquipSecondWand)
    {
        this.runeEquipSecondWand = runeEquipSecondWand;
    }

    public void SetRuneEquipThirdWand(List<Item> runeEquipThirdWand)
    {
        this.runeEquipThirdWand = runeEquipThirdWand;
    }

    /// <summary>
    /// Returns a two-entry list: the removed item, then the EmptySlot item now in its place, so
    /// slot 1 holding a ring gives [ring, empty]. The removed item is not put back in the bag here;
    /// InventorySlot.UnEquip does that with AddItem. Unequipping an already empty slot throws.
    /// </summary>
    public List<Item> RemoveItemEquip(int id)
    {
        List<Item> tmpListItem = new List<Item>();
        if (itemEquip[id].itemType != Item.TypeItem.EmptySlot)
        {
            tmpListItem.Add(itemEquip[id]);
            itemEquip[id] = new Item {itemType = Item.TypeItem.EmptySlot, amount = 1}; 
            tmpListItem.Add(itemEquip[id]);
            unEquipItemAction(tmpListItem[0]);
            StatsItem.HideToolTipStatic();
            return tmpListItem;
        }
        throw new Exception();
    }

    /// <summary>
    /// Wand number comes first here. Works like RemoveItemEquip for the chosen wand and passes the
    /// wand number to the unequip callback. An empty slot throws, while a wand number outside 1 to
    /// 3 returns an empty list without touching any slot.
    /// </summary>
    public List<Item> RemoveRuneEquip(int idWand, int id)
    {
        List<Item> tmpListItem = new List<Item>();
        switch (idWand)
        {
            case 1:
                if (runeEquipFirstWand[id].itemType != Item.TypeItem.EmptySlot)
                {
                    tmpListItem.Add(runeEquipFirstWand[id]);
                    runeEquipFirstWand[id] = new Item {itemType = Item.TypeItem.EmptySlot, amount = 1}; 
                    tmpListItem.Add(runeEquipFirstWand[id]);
                    unEquipRuneAction(tmpListItem[0], idWand);
                    break;
                }
                throw new Exception();
            case 2:
                if (runeEquipSecondWand[id].itemType != Item.TypeItem.EmptySlot)
                {
                    tmpListItem.Add(runeEquipSecondWand[id]);
                    runeEquipSecondWand[id] = new Item {itemType = Item.TypeItem.EmptySlot, amount = 1}; 
                    tmpListItem.Add(runeEquipSecondWand[id]);
                    unEquipRuneAction(tmpListItem[0], idWand);
                    break;
                }
                throw new Exception();
            case 3:
                if (runeEquipThirdWand[id].itemType != Item.TypeItem.EmptySlot)
                {
                    tmpListItem.Add(runeEquipThirdWand[id]);
                    runeEquipThirdWand[id] = new Item {itemType = Item.TypeItem.EmptySlot, amount = 1}; 
                    tmpListItem.Add(runeEquipThirdWand[id]);
                    unEquipRuneAction(tmpListItem[0], idWand);
                    break;
                }
                throw new Exception();
        }
        StatsItem.HideToolTipStatic();
        return tmpListItem;
    }
}
