/*
 * Button hook that asks RuneSlot to unequip rune slot id on wand idWand; getters expose both
 * numbers.
 */
using UnityEngine;

public class RuneID : MonoBehaviour
{
   [SerializeField] private int id;
   [SerializeField] private int idWand;
   public RuneSlot runeSlot;

   public void ID()
   {
    runeSlot.UnEquip(idWand,id);
   }

   public int GetID()
   {
      return id;
   }
   
   public int GetIDWand()
   {
      return idWand;
   }
}
