/*
 * Stops a character for 0.1 seconds and deals one damage per second while active.
 */
using UnityEngine;
[System.Serializable]
public class Stunned : StatusEffect
{
    public Stunned() : base("Stunned", 0.1f) { }

    public override void OnHit(Character c)
    {
        base.OnHit(c);
    }

    public override void Process(Character c)
    {
        base.Process(c);
        c.speedModifier *= 0;
        c.TakeDamage(Time.deltaTime * 1f);
    }

    /// <summary>
    /// Returns a new instance with the full 0.1-second length rather than the remaining time.
    /// </summary>
    public override StatusEffect Copy()
    {
        return new Stunned();
    }
}
