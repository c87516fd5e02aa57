/*
 * Shows an item tooltip while the pointer is over a UI element and hides it when the pointer
 * leaves. Start decides once which of three components the object carries. OnPointerEnter then
 * reads the item behind that component: a bag slot's current item, an equipped item looked up by
 * slot ID, or a rune looked up by slot and wand ID.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;

public class ControlerMouse : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private ItemSlot itemSlot;
    private ButtonID buttonID;
    private RuneID runeID;

    /// <summary>
    /// Checks ItemSlot, then ButtonID, then RuneID, and keeps only the first one present. Each
    /// assignment inside an if is tested through Unity's Object-to-bool conversion.
    /// </summary>
    void Start()
    {
        if (itemSlot = gameObject.GetComponent<ItemSlot>())
        {
            buttonID = null;
            runeID = null;
            return;
        }

        if (buttonID = gameObject.GetComponent<ButtonID>())
        {
            itemSlot = null;
            runeID = null;
            return;
        }

        if (runeID = gameObject.GetComponent<RuneID>())
        {
            itemSlot = null;
            buttonID = null;
            return;
        }

        runeID = null;
        buttonID = null;
        itemSlot = null;
    }


    public void OnPointerEnter(PointerEventData eventData)
    {
        // Empty slots show no tooltip. The first component that holds a real item shows its
        // description and returns.
        if (itemSlot != null && itemSlot.currentItem.itemType != Item.TypeItem.EmptySlot)
        {
            StatsItem.ShowToolTipStatic(itemSlot.currentItem.GetDescription());
            return;
        }

        if (buttonID != null && buttonID.inventorySlot.GetEquipment().GetItemEquip(buttonID.GetID()).itemType != Item.TypeItem.EmptySlot)
        {
            StatsItem.ShowToolTipStatic(buttonID.inventorySlot.GetEquipment().GetItemEquip(buttonID.GetID()).GetDescription());
            return;
        }
        if (runeID != null && runeID.runeSlot.GetEquipment().GetRuneEquip(runeID.GetID(),runeID.GetIDWand()).itemType != Item.TypeItem.EmptySlot)
        {
            StatsItem.ShowToolTipStatic(runeID.runeSlot.GetEquipment().GetRuneEquip(runeID.GetID(), runeID.GetIDWand()).GetDescription());
        }
    }
    
    public void OnPointerExit(PointerEventData eventData)
    {
        StatsItem.HideToolTipStatic();
    }
}
