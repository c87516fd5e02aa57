/*
 * Assigns random textures from the list to this renderer's _BaseMap. With changeRate 0 it picks
 * one texture at Start. Otherwise a coroutine swaps the texture every changeRate seconds while the
 * object is active. The list must hold at least one texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomSprite : MonoBehaviour
{
    public float changeRate;
    public List<Texture> textures;
    private Material material;
    IEnumerator ChangeSprite()
    {
        while (true)
        {
            material.SetTexture("_BaseMap", textures[Random.Range(0, textures.Count)]);
            yield return new WaitForSeconds(changeRate);
        }
    }
    void Start()
    {
        if (changeRate == 0)
        {
            GetComponent<MeshRenderer>().material.SetTexture("_BaseMap", textures[Random.Range(0, textures.Count)]);
            return;
        }
        material = GetComponent<MeshRenderer>().material;
        StartCoroutine(ChangeSprite());
    }

}
