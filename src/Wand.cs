/*
 * Wand asset, made from the editor's Create menu. It holds reload time, precision, base damage, an
 * equipped Spell and four rune multipliers that start at 1.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Wand", menuName = "Wand")]
public class Wand : ScriptableObject
{
    public float reloadTime;
    public float precision;
    public float baseDamage;
    public Spell equippedSpell;

    public float damageRuneMultiplier = 1;
    public float speedRuneMultiplier = 1;
    public float quickFiringRuneMultiplier = 1;
    public float powerRuneMultiplier = 1;
}
