/*
 * UI button hook that asks InventorySlot to unequip the slot numbered by its serialized id.
 */
using UnityEngine;

public class ButtonID : MonoBehaviour
{
   [SerializeField] private int id;
   public InventorySlot inventorySlot;
   
   public void ID()
   {
      inventorySlot.UnEquip(id);
   }

   public int GetID()
   {
      return id;
   }
}
