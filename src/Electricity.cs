using UnityEngine;

//We need it to work with Unity inspector
[CreateAssetMenu(fileName = "Electricity", menuName = "Element/Electricity")]
public class Electricity : Element
{
    public Electricity():base("Electricity")
    {
        statusEffect = new Stunned();
    }
}
