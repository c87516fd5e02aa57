/*
 * Base asset for an element, holding its name, icon, area prefab and status effect. Subclass
 * constructors pass the name and assign the status effect, which is hidden from the inspector.
 */
using UnityEngine;
using System;

public class Element : ScriptableObject
{
    public String elementName;
    public Sprite elementGraphic;
    [HideInInspector] public StatusEffect statusEffect;

    public GameObject elementalArea;

    public Element(String elementName)
    {
        this.elementName = elementName;
    }
}
