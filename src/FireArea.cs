using UnityEngine;

public class FireArea : ElementalArea
{
    protected override void OnTriggerStay(Collider other)
    {
        //Burning the mob
        base.OnTriggerStay(other);

        //If we touch a trigger (as opposed to the actual body), we destroy it because we just changed its nature & our own
        ElementalArea otherE;
        if (otherE = other.GetComponent<ElementalArea>())
        {
            if (otherE.statusEffect.name == "Wet")
            {
                Debug.Log("Pfszzzzz");
                Instantiate(Resources.Load<GameObject>("Elements/Interactions/SmokePuff")).transform.position = (other.transform.position + transform.position) / 2;
                Destroy(otherE.gameObject);
                Destroy(gameObject);
            }
        }
    }
}
