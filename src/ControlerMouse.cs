using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;

public class ControlerMouse : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private ItemSlot item;
    private ButtonID itemB;
    private RuneID itemR;

    void Start()
    {
        if (item = gameObject.GetComponent<ItemSlot>())
        {
            itemB = null;
            itemR = null;
            return;
        }

        if (itemB = gameObject.GetComponent<ButtonID>())
        {
            item = null;
            itemR = null;
            return;
        }

        if (itemR = gameObject.GetComponent<RuneID>())
        {
            item = null;
            itemB = null;
            return;
        }

        itemR = null;
        itemB = null;
        item = null;
    }


    public void OnPointerEnter(PointerEventData eventData)
    {
        if (item != null && item.currentItem.itemType != Item.TypeItem.EmptySlot)
        {
            StatsItem.ShowToolTipStatic(item.currentItem.GetDescription());
            return;
        }

        if (itemB != null && itemB.inventorySlot.GetEquipment().GetItemEquip(itemB.GetID()).itemType != Item.TypeItem.EmptySlot)
        {
            StatsItem.ShowToolTipStatic(itemB.inventorySlot.GetEquipment().GetItemEquip(itemB.GetID()).GetDescription());
            return;
        }
        if (itemR != null && itemR.runeSlot.GetEquipment().GetRuneEquip(itemR.GetID(),itemR.GetIDWand()).itemType != Item.TypeItem.EmptySlot)
        {
            StatsItem.ShowToolTipStatic(itemR.runeSlot.GetEquipment().GetRuneEquip(itemR.GetID(), itemR.GetIDWand()).GetDescription());
        }
    }
    
    public void OnPointerExit(PointerEventData eventData)
    {
        StatsItem.HideToolTipStatic();
    }
}
