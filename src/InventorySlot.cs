/*
 * Draws the gear slot icons of an Equipment and unequips them. SetEquipment subscribes to the
 * equip event so a newly worn item updates its icon. UnEquip removes a slot's item, redraws that
 * slot with the EmptySlot placeholder and returns the item to the bag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Object = UnityEngine.Object;


public class InventorySlot : MonoBehaviour
{
        private Equipment equipment;

        [SerializeField] private List<Image> listSlot;

        /// <summary>
        /// Each call adds another handler, so calling it twice on one Equipment redraws twice per
        /// equip.
        /// </summary>
        public void SetEquipment(Equipment equipment)
        {
            this.equipment = equipment;
            equipment.OnItemListEquip += EquipmentOnItemListEquip;
        }

        public Equipment GetEquipment()
        {
            return equipment;
        }

        public void Init()
        {
        }

        void EquipmentOnItemListEquip(object sender, Item item)
        {
            RefreshEquipItem(item);
        }

        /// <summary>
        /// Matches by reference, so only the slot holding this exact object changes. listSlot needs
        /// at least as many images as there are gear slots.
        /// </summary>
        public void RefreshEquipItem(Item item)
        {
            int i = 0;
            foreach (Item equippedItem in equipment.GetItemEquip())
            {
                if (equippedItem == item)
                {
                    listSlot[i].sprite = equippedItem.GetSprite();
                }

                i++;
            }
        }

        public void UnEquip(int id)
        {
            try
            {
                // Index 1 is the new empty placeholder and index 0 the removed item. An empty slot
                // makes RemoveItemEquip throw, which is caught and only logged.
                List<Item> tmpEquip = equipment.RemoveItemEquip(id);
                RefreshEquipItem(tmpEquip[1]);
                equipment.AddItem(tmpEquip[0]);
            }
            catch (Exception e)
            {
                Debug.Log("Bad type rune or item / " + e);
            }
        }

        public void RefreshImages()
        {
            int i = 0;
            foreach (Item item in equipment.GetItemEquip())
            {
                listSlot[i].sprite = item.GetSprite();
                i++;
            }
        }
}
