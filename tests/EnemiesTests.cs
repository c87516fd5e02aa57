/*
 * Spawns single Tower Level enemies and checks what each kind does: the warrior's hit and death,
 * the worm's split, the mushroom's hidden state, the slime's jump and puddle, the demons' shots
 * and the rune drop on death. ProgressionEventSystem.enemiesLeft is read to see spawns and deaths
 * counted, and PlayerHP reads the player's health bar slider. Private fields are set with
 * Scenes.Set, or read by reflection, where a test needs a fixed drop chance or the current state.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EnemiesTests : Play
{
    private static float PlayerHP() => GameObject.Find("Player").GetComponent<MovementSM>().healthBar.slider.value;


    [Fact]
    public void WarriorHurtsThePlayerAndDiesToShotsCountingTheRoomDown()
    {
        Load("Tower Level");
        Random.InitState(2);
        Enemy nymph = Spawn<WarriorEnemy>("Nymph", 4, 0);
        Assert.Equal(1, ProgressionEventSystem.Instance.enemiesLeft);
        // Frames run until the first hit, at most 480; a drop from 100 to 90 is a hit of 10.
        for (int i = 0; i < 480 && PlayerHP() == 100; i++) Engine.Frame();
        Assert.Equal(90, PlayerHP());

        Frames(0.6f); // it backs off to circle again
        for (int shot = 0; shot < 2; shot++)
        {
            // Two pooled bullets of 15 damage, aimed 1 above the Nymph, make the 30 that the last
            // test shows kills it (29 leaves it alive, and 1 more does not).
            Bullet bullet = Pooler.Instance.SpawnFromPool("Bullet", new Vector3(0, 1, 0), Quaternion.identity).GetComponent<Bullet>();
            bullet.destination = nymph.transform.position + Vector3.up;
            bullet.damage = 15;
            bullet.speed = 12;
            bullet.CalcDistance();
            Frames(0.4f);
        }
        Assert.False(nymph.gameObject.activeSelf);
        Assert.Equal(0, ProgressionEventSystem.Instance.enemiesLeft);
        Assert.Equal(100, PlayerHP()); // a kill heals
    }

    [Fact]
    public void WormSplitsIntoThreeFasterSmallerWorms()
    {
        Load("Tower Level");
        Worm worm = Spawn<Worm>("Czerw", 20, 20);
        worm.TakeDamage(30);
        GameObject[] small = Active("Czerwmaly");
        Assert.Equal(3, small.Length);
        foreach (Enemy enemy in small.Select(go => go.GetComponent<Enemy>())) Assert.Equal((4f, 7.5f), (enemy.baseSpeed, enemy.baseHP));
        // The worm's death and the three spawns leave a count of 3.
        Assert.Equal(3, ProgressionEventSystem.Instance.enemiesLeft);
        // 7.5, a small worm's full base HP, kills it.
        small[0].GetComponent<Enemy>().TakeDamage(7.5f);
        Assert.Equal(2, Active("Czerwmaly").Length);
    }

    [Fact]
    public void HiddenMushroomTakesNothingAndOpenItShoots()
    {
        Load("Tower Level");
        Random.InitState(3);
        Mushroom mushroom = Spawn<Mushroom>("Mushroom", 3, 0);
        Frames(0.8f); // grown out of the floor
        StatusEffect burn = Resources.Load<Spell>("Spells/DemonFireSpell").element.statusEffect;
        mushroom.TakeDamage(10);
        mushroom.ApplyStatusEffect(burn);
        // While hidden, it neither loses health nor gains the burn.
        Assert.Equal(30, mushroom.healthBar.slider.value);
        Assert.Empty(mushroom.GetStatusEffects());

        mushroom.UnHide();
        mushroom.TakeDamage(10);
        mushroom.ApplyStatusEffect(burn);
        Assert.Equal(20, mushroom.healthBar.slider.value);
        mushroom.Hide();
        // Hide also clears the burn gained while open.
        Assert.Empty(mushroom.GetStatusEffects());

        mushroom.ShootAtPlayer();
        Frames(0.6f);
        Assert.True(PlayerHP() <= 80); // spell 10 + attack 10
        Frames(2.7f);
        Assert.True(mushroom.anim.GetBool("Attack")); // seen after its 2-4 s delay
    }

    [Fact]
    public void SlimeJumpsAtThePlayerAtMostFiveAndLeavesAPuddle()
    {
        Load("Tower Level");
        Slime slime = Spawn<Slime>("Slime", 8, 0);
        Frames(0.1f);
        Assert.True(slime.anim.GetBool("Jump"));
        slime.StartJump(); // the animation events
        Frames(0.7333f);
        slime.SpawnPuddle();
        slime.FinishJumping();
        // Starting from x 8 toward the player at the origin, a jump capped at 5 ends at x 3.
        Assert.Equal(3f, slime.transform.position.x, 0.15f);
        Assert.Equal(slime.transform.position.x, GameObject.Find("WaterArea(Clone)").transform.position.x, 3);
        GameObject.Find("Player").transform.position = new Vector3(3, 0, 30); // out of its sight
        Frames(2.1f);
        // Out of sight, it goes back to the patrol state, read from Enemy's private currentState.
        Assert.Same(slime.patrolState, typeof(Enemy).GetField("currentState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(slime));
    }

    [Fact]
    public void DemonsShootAtThePlayer()
    {
        Load("Tower Level");
        Random.InitState(4);
        Spawn<ShootingEnemy>("Fire_Demon", 4.5f, 0);
        Spawn<SmallFlyingDemon>("Small_Demon", 0, -4.5f);
        Bullet bullet = null;
        float fired = 0;
        bool universal = false;
        for (float t = 0; t < 6.5f; t += 1 / 60f)
        {
            Engine.Frame();
            if (bullet == null && Active("Fire_Demon_Bullet").Length > 0)
            {
                bullet = Active("Fire_Demon_Bullet")[0].GetComponent<Bullet>();
                fired = t;
            }
            universal |= Active("Universal_Enemy_Bullet").Length > 0;
        }
        Assert.InRange(fired, 4, 6.1f); // a 2-4 s delay, then a 2 s wind-up
        Assert.Equal(20, bullet.damage);
        Assert.Equal("Fire", bullet.element.elementName);
        // The demon aims 1 above the player's position at the origin.
        Assert.Equal(new Vector3(0, 1, 0), bullet.destination);
        Assert.True(universal);
    }

    [Fact]
    public void DeathDropsARuneByChanceAndThePoolGivesItBackWhole()
    {
        Load("Tower Level");
        Enemy nymph = Spawn<WarriorEnemy>("Nymph", 20, 20);
        Scenes.Set(nymph, "itemSpawnChance", 1f);
        nymph.TakeDamage(30);
        // The rune is found among the colliders within 1 of the death spot.
        PrefabsItem rune = System.Array.Find(Physics.OverlapSphere(new Vector3(20, 1.5f, 20), 1), c => c.GetComponent<PrefabsItem>()).GetComponent<PrefabsItem>();
        Assert.InRange((int)rune.GetItem().itemType, 5, 9);
        rune.DestroySelf();

        Enemy again = null;
        // Five spawns hand back the same killed Nymph from the pool, and 29 then 1 damage show its
        // health is back to the full 30.
        for (int i = 0; i < 5; i++) again = Spawn<WarriorEnemy>("Nymph", 20, 20);
        Assert.Same(nymph, again);
        Scenes.Set(nymph, "itemSpawnChance", 0f);
        nymph.TakeDamage(29);
        Assert.True(nymph.gameObject.activeSelf);
        nymph.TakeDamage(1);
        Assert.False(nymph.gameObject.activeSelf);
        // One frame passes so that any drop would exist before the area is searched.
        Engine.Frame();
        Assert.All(Physics.OverlapSphere(new Vector3(20, 1.5f, 20), 1), c => Assert.Null(c.GetComponent<PrefabsItem>()));
    }
}
