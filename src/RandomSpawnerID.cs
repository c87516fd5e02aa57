/*
 * Gives every child the same random id from short.MinValue to short.MaxValue - 1 through
 * IChangeID, so each child must have one.
 */
using UnityEngine;

public class RandomSpawnerID : MonoBehaviour
{
    private int id;
    void Start()
    {
        id = Random.Range(short.MinValue, short.MaxValue);
        foreach(Transform child in transform)
        {
            child.GetComponent<IChangeID>().ChangeID(id);
        }
    }
}
