using UnityEngine;

//We need it to work with Unity inspector
[CreateAssetMenu(fileName = "Fire", menuName = "Element/Fire")]
public class Fire : Element
{
    public Fire():base("Fire")
    {
        statusEffect = new OnFire();
    }
}
