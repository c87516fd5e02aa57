using UnityEngine;

//We need it to work with unity importer
[CreateAssetMenu(fileName = "Water", menuName = "Element/Water")]
public class Water : Element
{
    public Water() : base("Water")
    {
        statusEffect = new Wet();
    }
}
