using UnityEngine;

public class ItemAbility : MonoBehaviour {

    private static ItemAbility _instance;
    /// <summary>
    /// Logs an error but still returns null when no ItemAbility has awoken, so the caller throws on
    /// the next field access.
    /// </summary>
    public static ItemAbility Instance {
        get {
            if (_instance == null) {
                Debug.LogError("ItemAssets");
            }
            return _instance; 
        }
    }

    [Header("Item Modifier tier I")]
    public float shoeModifier;
    public float bookModifier;
    public float ringModifier;
    public float charmModifier;
    public float crossModifier;

    public float runeSpeedModifier;
    public float runeQuickFiringModifier;
    public float runePowerModifier;
    public float runePrecisionModifier;
    public float runeStrengthModifier;
    public float runeHealthModifier;
    
    [Header("Item Modifier tier II")]
    public float shoe2Modifier;
    public float book2Modifier;
    public float ring2Modifier;
    public float charm2Modifier;
    public float cross2Modifier;

    public float runeSpeed2Modifier;
    public float runeQuickFiring2Modifier;
    public float runePower2Modifier;
    public float runePrecision2Modifier;
    public float runeStrength2Modifier;
    public float runeHealth2Modifier;
    

    /// <summary>
    /// The last instance to awake replaces any earlier one; nothing in this class clears _instance
    /// when its object is destroyed.
    /// </summary>
    private void Awake() {
        _instance = this;
    }


}
