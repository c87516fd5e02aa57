using UnityEngine;
using System.Collections;

public class ElementalArea : MonoBehaviour
{
    [HideInInspector] public StatusEffect statusEffect;

    [SerializeField] private float despawnTimer = 5f;
    void Start()
    {
        transform.parent = null;

        StartCoroutine(LifeTime());
        LeanTween.scale(gameObject, Vector3.zero, despawnTimer).setEaseInSine();
    }

    //Delete the object after the duration given in the asset
    IEnumerator LifeTime()
    {
        while (despawnTimer > 0)
        {
            yield return new WaitForSeconds(1f);
            despawnTimer--;
            if (despawnTimer == 3)
                GetComponent<Collider>().enabled = false;
        }

        Destroy(gameObject);
    }

    //Apply the status in the asset to anything that enters the zone
    protected virtual void OnTriggerStay(Collider other)
    {
        Character otherC;
        if (otherC = other.GetComponent<Character>())
        {
            otherC.ApplyStatusEffect(statusEffect);
        }
    }
}
