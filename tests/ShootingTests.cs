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
    public void HeldClickWithTheSecondWandKillsTheWarriorInTwoShots()
    {
        Load("Tower Level");
        Random.InitState(1);
        Enemy warrior = Standing(6.8f, 2.3f);
        Press(KeyCode.Alpha2); // the water wand: no burning or stun to add to the hit
        Aim();
        Input.SetMouseButton(0, true);

        Frames(0.75f);
        Assert.Equal(13f, warrior.healthBar.slider.value); // 30 less (7 base + 10 spell)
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
    public void KeysAndWheelChooseWandsAndEachShotLeavesItsElementsArea()
    {
        Load("Tower Level");
        WandManager manager = Object.FindObjectOfType<WandManager>();
        SpawnerBullet spawner = Object.FindObjectOfType<SpawnerBullet>();
        Assert.Equal(0.25f, manager.wands[2].precision);
        string[] areas = { "FireArea(Clone)", "WaterArea(Clone)", "ElectricityArea(Clone)" };
        for (int i = 0; i < 3; i++)
        {
            Press(KeyCode.Alpha1 + i);
            Assert.Same(manager.wands[i], spawner.currentWand);
            Assert.Equal(1f, GameObject.Find("WandSlot" + (i + 1)).GetComponent<Image>().color.r);
            Assert.Equal(0.5f, GameObject.Find("WandSlot" + ((i + 1) % 3 + 1)).GetComponent<Image>().color.r);

            Input.mousePosition = new Vector3(Screen.width * (0.3f + 0.2f * i), Screen.height * 0.6f, 0); // apart: fire and water put each other out
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit floor, 1000, 1 << Scenes.FloorLayer);
            Frames(1); // reloaded
            Input.SetMouseButton(0, true);
            Engine.Frame();
            Input.SetMouseButton(0, false);
            GameObject area = null;
            for (int frame = 0; frame < 60 && area == null; frame++, Engine.Frame()) area = GameObject.Find(areas[i]);
            Assert.InRange((area.transform.position - floor.point).magnitude, 0, 1.1f); // precision 0.25 strays up to 0.75 a side
        }

        Scroll(-1); // 2 wraps to 0
        Assert.Same(manager.wands[0], spawner.currentWand);
        Scroll(1); // 0 wraps to 2
        Assert.Same(manager.wands[2], spawner.currentWand);
    }

    private static void Scroll(float y)
    {
        Input.mouseScrollDelta = new Vector2(0, y);
        Engine.Frame();
    }
}
