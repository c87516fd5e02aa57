/*
 * Varies a prop at Start: scales it by a random factor from 0.75 to 1.5 and hides its first child
 * half the time.
 */
using UnityEngine;

public class LiliiRandomizer : MonoBehaviour
{
    void Start()
    {
        transform.localScale *= Random.Range(0.75f, 1.5f);
        if (Random.Range(0, 2) == 0)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
