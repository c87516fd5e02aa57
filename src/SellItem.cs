/*
 * Destroys any object tagged "Item" that enters this trigger, and looks up the Cash reference once
 * in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SellItem : MonoBehaviour
{
    Cash cash;
 
    void Start()
    {
        cash = FindObjectOfType<Cash>();
    }

    void OnTriggerEnter(Collider other)
    {

        if(other.tag == "Item")
        {
            Destroy(other.gameObject);
        }
    }
}
