/*
 * Slows a character to 65% speed for two seconds.
 */
using UnityEngine;

[System.Serializable]
public class Wet : StatusEffect
{
    public Wet() : base("Wet", 2f) { }

    public override void OnHit(Character c)
    {
        base.OnHit(c);
    }

    public override void Process(Character c)
    {
        base.Process(c);
        c.speedModifier *= 0.65f;
    }
}
