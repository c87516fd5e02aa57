/*
 * Holds shop prices in one scene-wide instance. Awake registers it as the shared instance, Start
 * zeroes the hidden per-item price fields, and the inspector supplies the purchase prices and two
 * tiers of selling prices. Other code reaches the values through Instance, so this component must
 * have run Awake before any caller reads them.
 */
using UnityEngine;

public class ItemPrice : MonoBehaviour
{
    private static ItemPrice _instance;

    /// <summary>
    /// These hidden fields are public, so other code can write them, but Start sets every one of
    /// them to 0 whatever value was serialized.
    /// </summary>
    [HideInInspector]
    public int shoePrice;
    [HideInInspector]
    public int bookPrice;
    [HideInInspector]
    public int ringPrice;
    [HideInInspector]
    public int charmPrice;
    [HideInInspector]
    public int crossPrice;
    [HideInInspector]
    public int runeSpeedPrice;
    [HideInInspector]
    public int runeQuickFiringPrice;
    [HideInInspector]
    public int runePowerPrice;
    [HideInInspector]
    public int runePrecisionPrice;
    [HideInInspector]
    public int runeStrengthPrice;
    [HideInInspector]
    public int runeHealthPrice;

    //Buy price
    [Header("Purchase price")]
    public int shoe2Price;
    public int book2Price;
    public int ring2Price;
    public int charm2Price;
    public int cross2Price;
    public int runeSpeed2Price;
    public int runeQuickFiring2Price;
    public int runePower2Price;
    public int runePrecision2Price;
    public int runeStrength2Price;
    public int runeHealth2Price;

    //Selling price
    [Header("Selling Price tier I")]
    public int shoePricetoSell;
    public int bookPricetoSell;
    public int ringPricetoSell;
    public int charmPricetoSell;
    public int crossPricetoSell;
    public int runeSpeedPricetoSell;
    public int runeQuickFiringPricetoSell;
    public int runePowerPricetoSell;
    public int runePrecisionPricetoSell;
    public int runeStrengthPricetoSell;
    public int runeHealthPricetoSell;
    
    //Selling price
    [Header("Selling Price tier II")]
    public int shoe2PricetoSell;
    public int book2PricetoSell;
    public int ring2PricetoSell;
    public int charm2PricetoSell;
    public int cross2PricetoSell;
    public int runeSpeed2PricetoSell;
    public int runeQuickFiring2PricetoSell;
    public int runePower2PricetoSell;
    public int runePrecision2PricetoSell;
    public int runeStrength2PricetoSell;
    public int runeHealth2PricetoSell;

    public static ItemPrice Instance
    {
        get
        {
            // A missing instance is only logged. The getter still returns null, so a caller that
            // runs before Awake, or in a scene without this component, fails on its first member
            // access.
            if (_instance == null)
            {
                Debug.LogError("ItemPrice");
            }
            return _instance;
        }
    }

    private void Awake()
    {   
        // Each Awake overwrites the shared instance, so with two components in a scene the last
        // one to wake wins.
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        shoePrice = 0;
        bookPrice = 0;
        ringPrice = 0;
        charmPrice = 0;
        crossPrice = 0;
        runeHealthPrice = 0; 
        runePowerPrice = 0;
        runePrecisionPrice = 0;
        runeQuickFiringPrice = 0;
        runeSpeedPrice = 0;
        runeStrengthPrice = 0;
    }
}
