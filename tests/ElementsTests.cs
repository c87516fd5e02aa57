/*
 * Puts status effects on a Tower Level enemy through bullets, direct ApplyStatusEffect calls and
 * element areas set down by Area. It then checks the effect list, the speed modifier, health over
 * time and the icons on the enemy's health bar. Effects and IconNames flatten the effect list and
 * the sprites of the bar's active children into comma-joined strings, so one Assert.Equal checks
 * both the names and their order. Element areas are watched through GameObject.Find on their clone
 * names.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ElementsTests : Play
{
    private static Enemy LoadWarrior(float x = 10.4f, float z = 1.6f)
    {
        Load("Tower Level");
        return Standing(x, z);
    }

    private static string Effects(Character c) => string.Join(",", c.GetStatusEffects().Select(e => e.name));

    /// <summary>
    /// Only active children count, so hidden icon slots do not appear.
    /// </summary>
    private static Transform[] Icons(Character c) => c.healthBar.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();

    private static string IconNames(Character c) => string.Join(",", Icons(c).Select(t => t.GetComponent<Image>().sprite.name));

    /// <summary>An element's area put down as a bullet does.</summary>
    private static GameObject Area(Element element, float x, float z)
    {
        GameObject area = Object.Instantiate(element.elementalArea, new Vector3(x, 0.05f, z), Quaternion.identity);
        area.GetComponent<ElementalArea>().statusEffect = element.statusEffect;
        return area;
    }

    [Fact]
    public void FireBulletBurnsTheWarriorAndLeavesAnAreaThatGoes()
    {
        Enemy warrior = LoadWarrior(6.8f, 2.3f);
        Random.InitState(1);
        Input.mousePosition = new Vector3(Screen.width * 0.7f, Screen.height * 0.6f, 0);
        Frames(0.5f);
        Input.SetMouseButton(0, true);
        Engine.Frame();
        Input.SetMouseButton(0, false);

        Frames(0.7f); // the shot lands after about 0.6 s
        Assert.Equal("On Fire", Effects(warrior));
        Assert.Equal("On Fire", IconNames(warrior));
        GameObject area = GameObject.Find("FireArea(Clone)");
        Frames(1);
        Assert.InRange(warrior.healthBar.slider.value, 12f, 12.6f); // 15 after the hit, 2.5 a second
        Frames(1.5f);
        Assert.False(area.GetComponent<BoxCollider>().enabled); // 3 s left
        Assert.True(area.transform.localScale.x < 0.8f);
        Frames(3);
        // == is used instead of Assert.Null because a destroyed Unity object compares equal to
        // null only through UnityEngine.Object's overloaded operator.
        Assert.True(area == null);
        Assert.Equal("", Effects(warrior));
        Assert.Equal("", IconNames(warrior));
    }

    [Fact]
    public void WaterPutsOutFireAndSlows()
    {
        Enemy warrior = LoadWarrior();
        warrior.ApplyStatusEffect(Scenes.Element<Fire, FireArea>().statusEffect);
        Frames(0.5f);
        warrior.ApplyStatusEffect(Scenes.Element<Water, ElementalArea>().statusEffect);
        Engine.Frame();
        // Water replaces the fire, so only Wet is listed, and health that stays the same for 0.5 s
        // shows the burning stopped.
        Assert.Equal("Wet", Effects(warrior));
        Assert.Equal(0.65f, warrior.speedModifier, 3);
        float hp = warrior.healthBar.slider.value;
        Frames(0.5f);
        Assert.Equal(hp, warrior.healthBar.slider.value);
    }

    [Fact]
    public void TheSameEffectRestartsInsteadOfStacking()
    {
        Enemy warrior = LoadWarrior();
        StatusEffect wet = Scenes.Element<Water, ElementalArea>().statusEffect;
        warrior.ApplyStatusEffect(wet);
        Frames(1.5f);
        warrior.ApplyStatusEffect(wet);
        Engine.Frame();
        Assert.Equal("Wet", Effects(warrior));
        Frames(1.5f);
        // The second Wet came at about 1.5 s. So the check at about 3.0 s is already past 2 s from
        // the first, and the one at about 3.6 s is past 3.5 s, when the restarted effect ends.
        Assert.Equal("Wet", Effects(warrior)); // 2 s from the second
        Frames(0.6f);
        Assert.Equal("", Effects(warrior));
        Assert.Equal(1f, warrior.speedModifier);
    }

    [Fact]
    public void ImmunityBlocksItsEffectAndTheBarShowsBoth()
    {
        Load("Tower Level");
        Enemy immune = Scenes.Enemy<WarriorEnemy>("Immune", null, 20, 20);
        Scenes.Set(immune, "immunities", new List<string> { "Wet" });
        Engine.Frame();
        immune.ApplyStatusEffect(Scenes.Element<Water, ElementalArea>().statusEffect);
        immune.ApplyStatusEffect(Scenes.Element<Fire, FireArea>().statusEffect);
        Engine.Frame();
        Assert.Equal("On Fire", Effects(immune));
        // Wet is kept out of the effect list, yet its icon is still on the bar, after the fire's.
        Assert.Equal("On Fire,Wet", IconNames(immune));
        Assert.Equal(-0.15f, Icons(immune)[0].localPosition.x, 3); // centred
        Frames(1.1f);
        // Within 1.1 s the fire icon is gone while the blocked Wet icon stays.
        Assert.Equal("Wet", IconNames(immune));
    }

    [Fact]
    public void FireAndWaterMakeSmokeAndElectricitySpreadsOverWaterAndStuns()
    {
        Enemy warrior = LoadWarrior(20, 20);
        Element water = Scenes.Element<Water, ElementalArea>();
        Area(Scenes.Element<Fire, FireArea>(), 0, 6);
        Area(water, 1, 6);
        Frames(0.1f);
        Assert.Null(GameObject.Find("FireArea(Clone)"));
        Assert.Null(GameObject.Find("WaterArea(Clone)"));
        // Fire at x 0 and water at x 1 meet: both areas go, and the smoke appears at their
        // midpoint, 0.5.
        Assert.Equal(0.5f, GameObject.Find("SmokePuff(Clone)").transform.position.x, 3);

        GameObject puddle = Area(water, 12, 1.6f);
        Area(Scenes.Element<Electricity, ElectricArea>(), 10.4f, 1.6f);
        Frames(0.1f);
        Assert.True(puddle == null);
        // The puddle at x 12 is replaced by an electric area copied from the one at 10.4, hence
        // the doubled (Clone) in its name.
        Assert.Equal(12f, GameObject.Find("ElectricityArea(Clone)(Clone)").transform.position.x, 3);
        warrior.transform.position = new Vector3(12.8f, 0, 1.6f); // in the copy, out of the electric area at 10.4
        Frames(0.1f);
        Assert.Equal("Stunned", Effects(warrior));
        Assert.Equal(0f, warrior.speedModifier);
        Frames(1);
        Assert.InRange(warrior.healthBar.slider.value, 28.8f, 29.1f); // 1 a second
    }
}
