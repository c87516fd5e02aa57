/*
 * Scene singleton holding the description text for each item type, entered in the inspector and
 * read only through Item.GetDescription. Tier II equipment fields use Archmage names and tier II
 * rune fields add a 2. EmptySlot has no field, so its description is null. Instance logs an error
 * and returns null until Awake has run, and the last instance to awake replaces any earlier one.
 */
using UnityEngine;

public class ItemDescription : MonoBehaviour {

    private static ItemDescription _instance;
    public static ItemDescription Instance {
        get {
            if (_instance == null) {
                Debug.LogError("ItemDescription");
            }
            return _instance; 
        }
    }
    
    [Header("Item Description tier I")]
    public string crossDescription;
    public string shoeWizardDescription;
    public string charmWizardDescription;
    public string bookWizardDescription;
    public string ringWizardDescription;
    public string runeSpeedDescription;
    public string runeQuickFiringDescription;
    public string runePowerDescription;
    public string runePrecisionDescription;
    public string runeStrengthDescription;
    public string runeHealthDescription;
    
    [Header("Item Description tier II")]
    public string cross2Description;
    public string shoeArchmageDescription;
    public string charmArchmageDescription;
    public string bookArchmageDescription;
    public string ringArchmageDescription;
    public string runeSpeed2Description;
    public string runeQuickFiring2Description;
    public string runePower2Description;
    public string runePrecision2Description;
    public string runeStrength2Description;
    public string runeHealth2Description;


    private void Awake() {
        _instance = this;
    }
    
}
