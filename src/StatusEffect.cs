/*
 * Base status effect holding a name and remaining duration, counted down by Process each frame.
 */
using System;
using UnityEngine;

[System.Serializable]
public class StatusEffect
{
    public string name;
    public float length;

    public StatusEffect(string name, float length)
    {
        this.name = name;
        this.length = length;
    }

    public virtual void OnHit(Character c) { }

    public virtual void Process(Character c)
    {
        length -= Time.deltaTime;
    }

    /// <summary>
    /// A memberwise copy keeps the current remaining length.
    /// </summary>
    public virtual StatusEffect Copy()
    {
        return (StatusEffect)MemberwiseClone();
    }
}
