/*
 * Button hook that makes its serialized id the shared Equipment.activeWand.
 */
using UnityEngine;

public class WandID : MonoBehaviour
{
   [SerializeField] private int id;

   public void ID()
   {
      Equipment.activeWand = id;
   }
}
