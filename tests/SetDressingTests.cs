/*
 * Checks the random dressing done at load: lily scale and hidden parts, the banner texture and the
 * portal spot's place. It then checks that a RandomSprite with a change rate swaps its texture
 * each period and holds it after being disabled and enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SetDressingTests : Play
{
    [Fact]
    public void LiliesBannerAndPortalAreDressedAtLoad()
    {
        Random.InitState(5);
        Load("Tower Level");
        Transform lily = GameObject.Find("Lily").transform;
        // The scale lies in 0.75 to 1.5, with x and z equal.
        Assert.InRange(lily.localScale.x, 0.75f, 1.5f);
        Assert.Equal(lily.localScale.x, lily.localScale.z);

        RandomSprite banner = GameObject.Find("Banner").GetComponent<RandomSprite>();
        Assert.Contains(banner.GetComponent<MeshRenderer>().material.GetTexture("_BaseMap"), banner.textures);

        Transform portal = GameObject.Find("PortalSpot").transform;
        Assert.Null(portal.parent);
        Assert.Equal(12, portal.position.x);
        Assert.InRange(portal.position.y, 0.61f, 0.65f);

        // Resetting scale and showing the child lets the 40 clones prove they are dressed again
        // when they appear.
        lily.localScale = Vector3.one;
        lily.GetChild(0).gameObject.SetActive(true);
        List<Transform> lilies = new List<Transform>();
        for (int i = 0; i < 40; i++) lilies.Add(Object.Instantiate(lily));
        Engine.Frame();
        int hidden = lilies.FindAll(l => !l.GetChild(0).gameObject.activeSelf).Count;
        // Between 10 and 30 of the 40 clones hide their child after one frame.
        Assert.InRange(hidden, 10, 30);
        Assert.All(lilies, l => Assert.InRange(l.localScale.y, 0.75f, 1.5f));
    }

    [Fact]
    public void RandomSpriteWithChangeRateChangesEveryPeriodWhileActive()
    {
        Load("Tower Level");
        RandomSprite still = GameObject.Find("Banner").GetComponent<RandomSprite>();
        Material stillMaterial = still.GetComponent<MeshRenderer>().material;
        Texture first = stillMaterial.GetTexture("_BaseMap");
        RandomSprite flicker = Object.Instantiate(still);
        flicker.changeRate = 0.5f;
        Material material = flicker.GetComponent<MeshRenderer>().material;
        Texture a = new Texture(), b = new Texture();
        // With one texture in each list, the first pick is known.
        still.textures = flicker.textures = new List<Texture> { a };
        Engine.Frame();
        Assert.Same(a, material.GetTexture("_BaseMap"));

        flicker.textures = new List<Texture> { b };
        Frames(0.45f);
        // At a 0.5 s rate, 0.45 s is too soon for a change; the texture has changed by 0.55 s.
        Assert.Same(a, material.GetTexture("_BaseMap"));
        Frames(0.1f);
        Assert.Same(b, material.GetTexture("_BaseMap"));

        flicker.gameObject.SetActive(false);
        flicker.gameObject.SetActive(true);
        flicker.textures = new List<Texture> { a };
        Frames(1);
        // After being disabled and enabled, the clone keeps b for a full second although its list
        // now holds only a.
        Assert.Same(b, material.GetTexture("_BaseMap"));
        // The banner without a change rate keeps its load texture even though its list was
        // replaced.
        Assert.Same(first, stillMaterial.GetTexture("_BaseMap"));
    }
}
