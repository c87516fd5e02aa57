/*
 * Draws the rune sprites of three wands into three lists of UI images and unequips runes on
 * request. SetEquipment subscribes to Equipment's rune-equip event so each newly equipped rune
 * redraws its own image. UnEquip borrows the static Equipment.activeWand to aim a redraw at one
 * wand, and RefreshImages redraws all three wands from their lists.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RuneSlot : MonoBehaviour
{
    
    private Equipment equipment;
    
    [SerializeField] private List<Image> listSlot1;
    [SerializeField] private List<Image> listSlot2;
    [SerializeField] private List<Image> listSlot3;
    
    
    /// <summary>
    /// Each call adds one more handler, so calling it twice on the same Equipment makes every rune
    /// event redraw twice.
    /// </summary>
    public void SetEquipment(Equipment equipment) {
        this.equipment = equipment;
        equipment.OnRuneListEquip += EquipmentOnRuneListEquip;
    }


    public Equipment GetEquipment() {
        return equipment;
    }

    private void EquipmentOnRuneListEquip(object sender, Item rune) {
        RefreshEquipRune(rune);
    }
    


    /// <summary>
    /// Finds the rune's index in GetRuneEquip's list by reference equality and paints the image at
    /// that index in the list chosen by Equipment.activeWand. default shares case 1, so any wand
    /// number other than 2 or 3 paints listSlot1.
    /// </summary>
    public void RefreshEquipRune(Item rune) {
        int counter = 0;
        foreach (Item item in equipment.GetRuneEquip()) {
            if(item == rune)
            {
                switch (Equipment.activeWand)
                {
                    default:
                    case 1: listSlot1[counter].sprite = item.GetSprite();
                        break;
                    case 2: listSlot2[counter].sprite = item.GetSprite();
                        break;
                    case 3: listSlot3[counter].sprite = item.GetSprite();
                        break;
                }
            }
            counter++;
        }
    }
    
    /// <summary>
    /// activeWand is set to idWand so RefreshEquipRune paints that wand's images, and finally
    /// restores the previous value even when an exception is thrown. Exceptions are logged and not
    /// rethrown. list[1] is the item that now fills the slot and is redrawn; list[0] goes back to
    /// the inventory.
    /// </summary>
    public void UnEquip(int idWand, int id) {
        int previousActiveWand = Equipment.activeWand;
        try
        {
            var list = equipment.RemoveRuneEquip(idWand, id);

            Equipment.activeWand = idWand;
            RefreshEquipRune(list[1]);
            equipment.AddItem(list[0]);
        }
        catch (Exception e)
        {
            Debug.Log("Bad type rune or item / " + e);
        }
        finally
        {
            Equipment.activeWand = previousActiveWand;
        }
    }

    /// <summary>
    /// Image i shows rune i of its wand, so each image list must be at least as long as that wand's
    /// rune list.
    /// </summary>
    public void RefreshImages() {
        int counter = 0;
        foreach (Item item in equipment.GetRuneEquipFirstWand()) {
            listSlot1[counter].sprite = item.GetSprite();
            counter++;
        }
        
        counter = 0;
        foreach (Item item in equipment.GetRuneEquipSecondWand()) {
            listSlot2[counter].sprite = item.GetSprite();
            counter++;
        }
        
        counter = 0;
        foreach (Item item in equipment.GetRuneEquipThirdWand()) {
            listSlot3[counter].sprite = item.GetSprite();
            counter++;
        }
    }

    
}
