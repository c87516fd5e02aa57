/*
 * Spell asset, made from the editor's Create menu, holding damage, speed and an Element.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Spell", menuName = "Spell")]
public class Spell : ScriptableObject
{
    public float damage;
    public float speed;
    public Element element;
}
