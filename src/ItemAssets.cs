/*
 * Scene singleton holding the item pickup prefab and one sprite per item type, read through
 * Item.GetSprite and PrefabsItem.SpawnItem. Fields are assigned in the inspector, and Instance
 * logs an error and returns null until Awake has run.
 */
using UnityEngine;

public class ItemAssets : MonoBehaviour {

    private static ItemAssets _instance;
    public static ItemAssets Instance {
        get {
            if (_instance == null) {
                Debug.LogError("ItemAssets");
            }
            return _instance; 
        }
    }

    /// <summary>
    /// Instantiated by PrefabsItem.SpawnItem, which reads a PrefabsItem component from its root, so
    /// the prefab must carry one.
    /// </summary>
    public Transform prefabItem;
    /// <summary>
    /// Returned for TypeItem.EmptySlot, the one type with a sprite but no modifier or description.
    /// </summary>
    public Sprite emptySlot;
    
    [Header("Item Assets tier I")]
    public Sprite cross;
    public Sprite shoeWizard;
    public Sprite charmWizard;
    public Sprite bookWizard;
    public Sprite ringWizard;

    public Sprite runeSpeed;
    public Sprite runeQuickFiring;
    public Sprite runePower;
    public Sprite runePrecision;
    public Sprite runeStrength;
    public Sprite runeHealth;
    
    [Header("Item Assets tier II")]
    public Sprite cross2;
    public Sprite shoeArchmage;
    public Sprite charmArchmage;
    public Sprite bookArchmage;
    public Sprite ringArchmage;

    public Sprite runeSpeed2;
    public Sprite runeQuickFiring2;
    public Sprite runePower2;
    public Sprite runePrecision2;
    public Sprite runeStrength2;
    public Sprite runeHealth2;
    
    
    private void Awake() {
        _instance = this;
    }

}
