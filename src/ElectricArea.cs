using UnityEngine;

public class ElectricArea : ElementalArea
{
    protected override void OnTriggerStay(Collider other)
    {
        //Zaping the mob
        base.OnTriggerStay(other);

        //If we touch a trigger (as opposed to the actual body), we destroy it because we just changed its nature
        ElementalArea otherE;
        if (otherE = other.GetComponent<ElementalArea>())
        {
            if(otherE.statusEffect.name == "Wet")
            {
                Debug.Log("Bzzzzt");
                Instantiate(this, other.transform.position, transform.rotation).statusEffect = statusEffect;
                Destroy(otherE.gameObject);
            }
        }
    }
}
