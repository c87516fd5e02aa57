/*
 * Burns a character for 2.5 damage per second for one second, and ends at once if the character is
 * also Wet.
 */
using UnityEngine;

[System.Serializable]
public class OnFire : StatusEffect
{
    public OnFire() : base("On Fire", 1f) { }

    public override void OnHit(Character c)
    {
        base.OnHit(c);
    }

    public override void Process(Character c)
    {
        base.Process(c);
        foreach (StatusEffect check in c.GetStatusEffects())
        {
            if (check.name == "Wet")
            {
                // Pushing the length below zero ends the burn on contact with water.
                length = -1;
                break;
            }
        }
        c.TakeDamage(Time.deltaTime * 2.5f);
    }
}
