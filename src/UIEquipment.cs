/*
 * Draws an Equipment's items as a grid of slot objects and redraws it whenever the equipment's
 * item list changes. Init must run first to create the slot list, and then SetEquipment subscribes
 * and draws. Each redraw empties every slot and fills the free slots in order, creating a new slot
 * prefab only when none is free, so slots are reused across redraws. Each slot gets a use action
 * and a drop action; the drop action removes the item and drops it at the player's position.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro; 
using UnityEngine.EventSystems;

public class UIEquipment : MonoBehaviour
{
    private Equipment equipment;
    [SerializeField] private Transform itemSlotContainer;
    private Transform positionPlayer;
    [SerializeField] private GameObject prefab;
    

    private List<ItemSlot> itemSlots;

    public void Init()
    {
        itemSlots = new List<ItemSlot>();
    }

    private void Start()
    {
        positionPlayer = GameObject.Find("Player").GetComponent<Transform>();
    }

    public void SetEquipment(Equipment equipment)
    {
        this.equipment = equipment;
        // Each call adds another handler, so the grid is redrawn once per subscription.
        equipment.OnItemListChanged += EquipmentOnItemListChanged;
        RefreshEquipmentItems();
    }

    private void EquipmentOnItemListChanged(object sender, Item item)
    {
        RefreshEquipmentItems();
    }

    public void RefreshEquipmentItems()
    {
        if (itemSlots != null)
        {
            foreach (ItemSlot slot in itemSlots)
            {
                slot.RemoveItem();
            }
        }

        // Items fill five columns of 300 units, with rows going downward. The seventh item (index
        // 6) gets x 1 and y -1, so its position is (300, -300).
        int x = 0;
        int y = 0;
        float itemSlotCellSize = 300;
        foreach (Item item in equipment.GetItemList())
        {
            GameObject itemSlotGameObject = null;
            ItemSlot itemSlot = null;
            foreach (ItemSlot slot in itemSlots)
            {

                if (slot.currentItem == null)
                {

                    itemSlotGameObject = slot.gameObject;
                    itemSlot = itemSlotGameObject.GetComponent<ItemSlot>();
                    break;
                }

            }
            if (itemSlotGameObject == null)
            {
                itemSlotGameObject = Instantiate(prefab, itemSlotContainer);
                itemSlot = itemSlotGameObject.GetComponent<ItemSlot>();
                itemSlots.Add(itemSlot);
            }
            {
                Vector2 anchoredPosition = new Vector2(x * itemSlotCellSize, y * itemSlotCellSize);
                itemSlot.Init(item, anchoredPosition, () => equipment.UseItem(item), () => {
                    equipment.RemoveItem(item);
                    Debug.Log("This is: " + item.itemType);
                    PrefabsItem.DropItem(positionPlayer, item);
                    Debug.Log("AFTER This is: " + item.itemType);
                });
            }
                x++;
                if (x > 4)
                {
                    x = 0;
                    y--;
                }
            
        }

       
    }

}
