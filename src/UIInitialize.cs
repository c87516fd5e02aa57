/*
 * Calls Init on the equipment UI and the inventory slot during Awake, so their setup is done
 * before any Start runs.
 */
using UnityEngine;

public class UIInitialize : MonoBehaviour
{
    [SerializeField] private UIEquipment UIEquipment;
    [SerializeField] private InventorySlot inventorySlot;


    private void Awake()
    {
        UIEquipment.Init();
        inventorySlot.Init();
    }
}
