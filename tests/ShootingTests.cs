using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShootingTests : Play
{
    /// <summary>Puts the mouse over the floor and lets the camera settle: the point under it is
    /// then near (6.8, 0, 2.3).</summary>
    private static void Aim()
    {
        Input.mousePosition = new Vector3(Screen.width * 0.7f, Screen.height * 0.6f, 0);
        Frames(0.5f);
    }

    [Fact]
    public void HeldClickKillsTheWarriorInTwoShots()
    {
        Load("Tower Level");
        Random.InitState(1);
        Enemy warrior = GameObject.Find("Warrior").GetComponent<Enemy>();
        warrior.transform.position = new Vector3(6.8f, 0, 2.3f);
        Aim();
        Input.SetMouseButton(0, true);

        Frames(0.75f);
        Assert.Equal(15f, warrior.healthBar.slider.value); // 30 less (5 base + 10 spell)
        Assert.True(warrior.spriteRenderer.material.IsKeywordEnabled("_EMISSION"));
        Assert.Equal("Hit", Child(GameObject.Find("Player"), "SFX").GetComponentInChildren<AudioSource>().clip.name);
        Frames(0.5f);
        Assert.False(warrior.gameObject.activeSelf);
    }

    [Fact]
    public void NoShotWhilePausedAndTheQuickFiringRuneSpeedsTheReload()
    {
        Load("Tower Level");
        SpawnerBullet spawner = Object.FindObjectOfType<SpawnerBullet>();
        spawner.currentWand.equippedSpell.speed = 3; // the bullets stay in the air
        Aim();
        Input.SetMouseButton(0, true);
        Time.timeScale = 0;
        Frames(0.5f);
        Assert.Equal(0, Flying());

        Time.timeScale = 1;
        spawner.currentWand.quickFiringRuneMultiplier = 2;
        Frames(40 / 60f); // a shot at once, then one every 0.5 s / 2
        Assert.Equal(3, Flying());
    }

    private static int Flying() => Pooler.Instance.poolDictionary["Bullet"].Count(b => b.activeSelf);

    [Fact]
    public void KeysAndWheelChooseWandsSkippingEmptySlots()
    {
        Load("Tower Level");
        WandManager manager = Object.FindObjectOfType<WandManager>();
        SpawnerBullet spawner = Object.FindObjectOfType<SpawnerBullet>();
        Wand first = manager.wands[0], third = ScriptableObject.CreateInstance<Wand>();
        Assert.Equal(0.25f, first.precision);
        manager.wands[2] = third;

        Press(KeyCode.Alpha3);
        Assert.Same(third, spawner.currentWand);
        Assert.Equal(1f, GameObject.Find("WandSlot3").GetComponent<Image>().color.r);
        Assert.Equal(0.5f, GameObject.Find("WandSlot1").GetComponent<Image>().color.r);
        Press(KeyCode.Alpha2); // empty: keeps the third
        Assert.Same(third, spawner.currentWand);
        Scroll(-1); // 2 wraps to 0
        Assert.Same(first, spawner.currentWand);
        Scroll(1); // 0 wraps to 2
        Assert.Same(third, spawner.currentWand);
        Scroll(1); // 1 is empty, skipped to 0
        Assert.Same(first, spawner.currentWand);
        Assert.Equal(1f, GameObject.Find("WandSlot1").GetComponent<Image>().color.r);

        Child(Child(GameObject.Find("Canvas"), "Inventory"), "WandButton2").GetComponent<WandID>().ID();
        Assert.Equal(2, Equipment.activeWand);
    }

    private static void Scroll(float y)
    {
        Input.mouseScrollDelta = new Vector2(0, y);
        Engine.Frame();
    }
}
