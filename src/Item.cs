/*
 * Serializable inventory item whose behaviour is all looked up from its TypeItem. Each getter
 * switches on itemType and reads the matching field from a scene singleton: ItemAssets for
 * sprites, ItemAbility for modifiers, ItemPrice for buy and sell prices, ItemDescription for text.
 * ItemAssets, ItemAbility and ItemDescription set their Instance in Awake, so their getters work
 * only after that; before it Instance is null and the field access throws. Adding a type means a
 * new field on each singleton and a new case in each switch, or the type falls to that switch's
 * default.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[System.Serializable]
public class Item {
    
    public enum TypeItem
    {
        Cross,
        ShoeWizard,
        CharmWizard,
        BookWizard,
        RingWizard,
        RuneSpeed,
        RuneQuickFiring,
        RunePower,
        RunePrecision,
        RuneStrength,
        RuneHealth,
        EmptySlot,
        Cross2,
        ShoeArchmage,
        CharmArchmage,
        BookArchmage,
        RingArchmage,
        RuneSpeed2,
        RuneQuickFiring2,
        RunePower2,
        RunePrecision2,
        RuneStrength2,
        RuneHealth2,
    }
    
    /// <summary>
    /// Selects the entry in every lookup below, so changing it changes the sprite, modifier, prices
    /// and description together.
    /// </summary>
    public TypeItem itemType;
    /// <summary>
    /// Stack count; ItemSlot shows the number only when it is above 1.
    /// </summary>
    public int amount;
    /// <summary>
    /// Not read by GetPrice, which takes the buy price from ItemPrice instead.
    /// </summary>
    public int price;

    /// <summary>
    /// All 23 members have a case, so null only comes back for a number cast into the enum outside
    /// its range. EmptySlot maps to its own placeholder sprite rather than to null.
    /// </summary>
    public Sprite GetSprite() {
        switch (itemType) {
            // In C# the position of default does not matter; it runs only when no case label
            // matches.
            default:                    return null;
            case TypeItem.Cross:        return ItemAssets.Instance.cross;
            case TypeItem.ShoeWizard:   return ItemAssets.Instance.shoeWizard;
            case TypeItem.CharmWizard:  return ItemAssets.Instance.charmWizard;
            case TypeItem.BookWizard:   return ItemAssets.Instance.bookWizard;
            case TypeItem.RingWizard:   return ItemAssets.Instance.ringWizard;
            case TypeItem.RuneSpeed:    return ItemAssets.Instance.runeSpeed;
            case TypeItem.RuneQuickFiring:    return ItemAssets.Instance.runeQuickFiring;
            case TypeItem.RunePower:    return ItemAssets.Instance.runePower;
            case TypeItem.RunePrecision:    return ItemAssets.Instance.runePrecision;
            case TypeItem.RuneStrength:    return ItemAssets.Instance.runeStrength;
            case TypeItem.RuneHealth:    return ItemAssets.Instance.runeHealth;
            case TypeItem.EmptySlot:    return ItemAssets.Instance.emptySlot;
            case TypeItem.Cross2:        return ItemAssets.Instance.cross2;
            case TypeItem.ShoeArchmage:   return ItemAssets.Instance.shoeArchmage;
            case TypeItem.CharmArchmage:  return ItemAssets.Instance.charmArchmage;
            case TypeItem.BookArchmage:   return ItemAssets.Instance.bookArchmage;
            case TypeItem.RingArchmage:   return ItemAssets.Instance.ringArchmage;
            case TypeItem.RuneSpeed2:    return ItemAssets.Instance.runeSpeed2;
            case TypeItem.RuneQuickFiring2:    return ItemAssets.Instance.runeQuickFiring2;
            case TypeItem.RunePower2:    return ItemAssets.Instance.runePower2;
            case TypeItem.RunePrecision2:    return ItemAssets.Instance.runePrecision2;
            case TypeItem.RuneStrength2:    return ItemAssets.Instance.runeStrength2;
            case TypeItem.RuneHealth2:    return ItemAssets.Instance.runeHealth2;
        }
    }
    /// <summary>
    /// The switch holds only a default branch, so every type is reported as not stackable; a type
    /// becomes stackable only by adding a case that returns true.
    /// </summary>
    public bool IsStackable() {

        switch (itemType) {
            default:
                return false;
        }
    }
    
    /// <summary>
    /// EmptySlot is the one member with no case and gets 0f. Tier II types map to the fields named
    /// with 2, so ShoeArchmage reads shoe2Modifier and RuneHealth2 reads runeHealth2Modifier.
    /// </summary>
    public float GetModifier() {
        switch (itemType) {
            default:                    return 0f;
            case TypeItem.Cross:        return ItemAbility.Instance.crossModifier;
            case TypeItem.ShoeWizard:        return ItemAbility.Instance.shoeModifier;
            case TypeItem.BookWizard:        return ItemAbility.Instance.bookModifier;
            case TypeItem.RingWizard:        return ItemAbility.Instance.ringModifier;
            case TypeItem.CharmWizard:        return ItemAbility.Instance.charmModifier;
            case TypeItem.RuneHealth:        return ItemAbility.Instance.runeHealthModifier;
            case TypeItem.RunePower:        return ItemAbility.Instance.runePowerModifier;
            case TypeItem.RunePrecision:        return ItemAbility.Instance.runePrecisionModifier;
            case TypeItem.RuneQuickFiring:        return ItemAbility.Instance.runeQuickFiringModifier;
            case TypeItem.RuneSpeed:        return ItemAbility.Instance.runeSpeedModifier;
            case TypeItem.RuneStrength:        return ItemAbility.Instance.runeStrengthModifier;
            case TypeItem.Cross2:        return ItemAbility.Instance.cross2Modifier;
            case TypeItem.ShoeArchmage:        return ItemAbility.Instance.shoe2Modifier;
            case TypeItem.BookArchmage:        return ItemAbility.Instance.book2Modifier;
            case TypeItem.RingArchmage:        return ItemAbility.Instance.ring2Modifier;
            case TypeItem.CharmArchmage:        return ItemAbility.Instance.charm2Modifier;
            case TypeItem.RuneHealth2:        return ItemAbility.Instance.runeHealth2Modifier;
            case TypeItem.RunePower2:        return ItemAbility.Instance.runePower2Modifier;
            case TypeItem.RunePrecision2:        return ItemAbility.Instance.runePrecision2Modifier;
            case TypeItem.RuneQuickFiring2:        return ItemAbility.Instance.runeQuickFiring2Modifier;
            case TypeItem.RuneSpeed2:        return ItemAbility.Instance.runeSpeed2Modifier;
            case TypeItem.RuneStrength2:        return ItemAbility.Instance.runeStrength2Modifier;
        }
    }

    public int GetPrice() {
        switch (itemType) {

            case TypeItem.Cross2:        return ItemPrice.Instance.cross2Price;
            case TypeItem.ShoeArchmage:        return ItemPrice.Instance.shoe2Price;
            case TypeItem.BookArchmage:        return ItemPrice.Instance.book2Price;
            case TypeItem.RingArchmage:        return ItemPrice.Instance.ring2Price;
            case TypeItem.CharmArchmage:        return ItemPrice.Instance.charm2Price;
            case TypeItem.RuneHealth2:        return ItemPrice.Instance.runeHealth2Price;
            case TypeItem.RunePower2:        return ItemPrice.Instance.runePower2Price;
            case TypeItem.RunePrecision2:        return ItemPrice.Instance.runePrecision2Price;
            case TypeItem.RuneQuickFiring2:        return ItemPrice.Instance.runeQuickFiring2Price;
            case TypeItem.RuneSpeed2:        return ItemPrice.Instance.runeSpeed2Price;
            case TypeItem.RuneStrength2:        return ItemPrice.Instance.runeStrength2Price;
            default:
                return 0;
        }
    }
    
    /// <summary>
    /// Sell price, credited by PrefabsItem.DropItem when isCarpet is set.
    /// </summary>
    public int GetPriceToSell() {
        switch (itemType) {
            // default shares the Cross label, so EmptySlot and any out-of-range value return
            // crossPricetoSell rather than 0.
            default:
            case TypeItem.Cross:        return ItemPrice.Instance.crossPricetoSell;
            case TypeItem.ShoeWizard:        return ItemPrice.Instance.shoePricetoSell;
            case TypeItem.BookWizard:        return ItemPrice.Instance.bookPricetoSell;
            case TypeItem.RingWizard:        return ItemPrice.Instance.ringPricetoSell;
            case TypeItem.CharmWizard:        return ItemPrice.Instance.charmPricetoSell;
            case TypeItem.RuneHealth:        return ItemPrice.Instance.runeHealthPricetoSell;
            case TypeItem.RunePower:        return ItemPrice.Instance.runePowerPricetoSell;
            case TypeItem.RunePrecision:        return ItemPrice.Instance.runePrecisionPricetoSell;
            case TypeItem.RuneQuickFiring:        return ItemPrice.Instance.runeQuickFiringPricetoSell;
            case TypeItem.RuneSpeed:        return ItemPrice.Instance.runeSpeedPricetoSell;
            case TypeItem.RuneStrength:        return ItemPrice.Instance.runeStrengthPricetoSell;
            case TypeItem.Cross2:        return ItemPrice.Instance.cross2PricetoSell;
            case TypeItem.ShoeArchmage:        return ItemPrice.Instance.shoe2PricetoSell;
            case TypeItem.BookArchmage:        return ItemPrice.Instance.book2PricetoSell;
            case TypeItem.RingArchmage:        return ItemPrice.Instance.ring2PricetoSell;
            case TypeItem.CharmArchmage:        return ItemPrice.Instance.charm2PricetoSell;
            case TypeItem.RuneHealth2:        return ItemPrice.Instance.runeHealth2PricetoSell;
            case TypeItem.RunePower2:        return ItemPrice.Instance.runePower2PricetoSell;
            case TypeItem.RunePrecision2:        return ItemPrice.Instance.runePrecision2PricetoSell;
            case TypeItem.RuneQuickFiring2:        return ItemPrice.Instance.runeQuickFiring2PricetoSell;
            case TypeItem.RuneSpeed2:        return ItemPrice.Instance.runeSpeed2PricetoSell;
            case TypeItem.RuneStrength2:        return ItemPrice.Instance.runeStrength2PricetoSell;
        }
    }
    
    /// <summary>
    /// EmptySlot is the one member with no case and returns null, so callers that show the text get
    /// nothing for an empty slot.
    /// </summary>
    public string GetDescription() {
        switch (itemType) {
            default:                    return null;
            case TypeItem.Cross:        return ItemDescription.Instance.crossDescription;
            case TypeItem.ShoeWizard:   return ItemDescription.Instance.shoeWizardDescription;
            case TypeItem.BookWizard:   return ItemDescription.Instance.bookWizardDescription;
            case TypeItem.RingWizard:   return ItemDescription.Instance.ringWizardDescription;
            case TypeItem.CharmWizard:  return ItemDescription.Instance.charmWizardDescription;
            case TypeItem.RuneHealth:   return ItemDescription.Instance.runeHealthDescription;
            case TypeItem.RunePower:    return ItemDescription.Instance.runePowerDescription;
            case TypeItem.RunePrecision:    return ItemDescription.Instance.runePrecisionDescription;
            case TypeItem.RuneQuickFiring:    return ItemDescription.Instance.runeQuickFiringDescription;
            case TypeItem.RuneSpeed:    return ItemDescription.Instance.runeSpeedDescription;
            case TypeItem.RuneStrength:    return ItemDescription.Instance.runeStrengthDescription;
            case TypeItem.Cross2:        return ItemDescription.Instance.cross2Description;
            case TypeItem.ShoeArchmage:   return ItemDescription.Instance.shoeArchmageDescription;
            case TypeItem.BookArchmage:   return ItemDescription.Instance.bookArchmageDescription;
            case TypeItem.RingArchmage:   return ItemDescription.Instance.ringArchmageDescription;
            case TypeItem.CharmArchmage:  return ItemDescription.Instance.charmArchmageDescription;
            case TypeItem.RuneHealth2:   return ItemDescription.Instance.runeHealth2Description;
            case TypeItem.RunePower2:    return ItemDescription.Instance.runePower2Description;
            case TypeItem.RunePrecision2:    return ItemDescription.Instance.runePrecision2Description;
            case TypeItem.RuneQuickFiring2:    return ItemDescription.Instance.runeQuickFiring2Description;
            case TypeItem.RuneSpeed2:    return ItemDescription.Instance.runeSpeed2Description;
            case TypeItem.RuneStrength2:    return ItemDescription.Instance.runeStrength2Description;
        }
    }
}
