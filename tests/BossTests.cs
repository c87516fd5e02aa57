/*
 * Plays the boss scene frame by frame and checks the Wizard fight: the phase changes, the
 * platforms and bridge that move with them, the dialogue that holds time at 0, the player's death,
 * and single attacks driven directly. PhaseOne loads the scene, talks through the opening with
 * Talk and hurts the Wizard into phase 1, where the attack tests start. State reads the Boss's
 * private currentState by reflection, so a test can see which state object is active after
 * ChangeState or after an enemy's death.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BossTests : Play
{
    /// <summary>Presses Space through the dialogue that holds time, as a player would.</summary>
    private static void Talk()
    {
        while (Time.timeScale == 0) Press(KeyCode.Space);
    }

    /// <summary>Loads the boss scene, talks through its opening and hurts the Wizard into phase 1.</summary>
    private static Wizard PhaseOne()
    {
        Load("Boss Level");
        Talk();
        Wizard wizard = Object.FindObjectOfType<Wizard>();
        // The Frame after the hit lets the Wizard act on it before currentPhase is read; 101 is
        // the damage this test relies on to cross into phase 1.
        wizard.TakeDamage(101);
        Engine.Frame();
        Assert.Equal(1, wizard.currentPhase);
        return wizard;
    }

    /// <summary>
    /// GetField looks only at fields declared on Boss. If currentState is renamed or moved, it
    /// returns null and GetValue throws, failing every test that calls State.
    /// </summary>
    private static BaseBossState State(Boss boss) =>
        (BaseBossState)typeof(Boss).GetField("currentState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(boss);


    private static MovementSM Player() => GameObject.Find("Player").GetComponent<MovementSM>();

    /// <summary>
    /// Returns the whole localPosition, not just y; callers read .y or compare all three
    /// components, as with the Bridge.
    /// </summary>
    private static Vector3 Y(string name) => GameObject.Find(name).transform.localPosition;

    [Fact]
    public void ShotsTakeTheWizardThroughBothPhasesToItsDeath()
    {
        Load("Boss Level");
        // Boss.onSwitchPhase is static, so it outlives a scene. Counting its listeners before and
        // after a reload shows that the first load's subscribers left it; otherwise the count
        // would grow with each restart.
        int listeners = Boss.onSwitchPhase.GetInvocationList().Length;
        Load("Boss Level"); // a restart: the first load's platforms no longer listen
        Assert.Equal(listeners, Boss.onSwitchPhase.GetInvocationList().Length);
        Talk();
        Random.InitState(4);
        MovementSM player = Player();
        player.baseHP = 1000; // stands for the dodging that a player does and this test does not
        player.SetHPToMax();
        Wizard wizard = Object.FindObjectOfType<Wizard>();
        bool beaten = false;
        ProgressionEventSystem.Instance.onBeatBoss += () => beaten = true;
        Input.mousePosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.78f, 0); // the floor at (0, 0, 7.1)
        Input.SetMouseButton(0, true);

        // The loop stops on the frame phase 2 begins, so the platform checks below see that
        // moment. The 1800-frame cap turns a stalled fight into a failed assertion instead of a
        // hang.
        for (int i = 0; i < 1800 && wizard.currentPhase < 2; i++) Engine.Frame();
        Assert.Equal(2, wizard.currentPhase);
        Assert.True(Y("PlatformLeft").y < 0); // sinking since phase 1
        Assert.Equal(0, Y("PlatformRight").y, 3);
        Assert.Equal(new Vector3(0, 0, -12), Y("Bridge")); // slid on phase 1

        for (int i = 0; i < 1800 && wizard.gameObject.activeSelf; i++) Engine.Frame();
        Assert.False(wizard.gameObject.activeSelf);
        Assert.True(beaten);
        Assert.Equal(2, wizard.anim.GetInteger("Phase"));
        Assert.Equal(-9, Y("PlatformLeft").y);
        Assert.True(Y("PlatformRight").y < 0);
        Assert.Equal("E", Object.FindObjectOfType<DialogueManager>().dialogueText.text); // "1Enough, I yield."
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PlayersDeathHereStartsTheFinalDialogueOnceThenTheLoseScreen()
    {
        Load("Boss Level");
        DialogueManager box = Object.FindObjectOfType<DialogueManager>();
        Assert.StartsWith("The", box.dialogueText.text); // the opening, "1The tower is waking."
        Talk();
        Player().TakeDamage(100);
        Assert.Equal("Y", box.dialogueText.text); // "1You fell."
        // The Lose panel stays hidden after the first death, because that death opened the final
        // dialogue instead.
        GameObject lose = Child(GameObject.Find("Canvas"), "Lose");
        Assert.False(lose.activeSelf);
        Talk();
        // With the dialogue already used, a second death goes straight to the Lose panel instead
        // of repeating it.
        Player().TakeDamage(1);
        Assert.True(lose.activeSelf);
    }

    [Fact]
    public void BulletRainFiresItsCountAtThePlayerThenReturnsToThePhase()
    {
        Wizard wizard = PhaseOne();
        MovementSM player = Player();
        player.baseHP = 1000;
        player.SetHPToMax();
        wizard.anim.SetBool("IsAttacking", true);
        wizard.ChangeState(wizard.bulletRainState);
        HashSet<GameObject> shots = new HashSet<GameObject>();
        float t = 0, peak = 0;
        // t advances 1/60 per frame, and the loop ends on the first frame the Wizard is out of
        // bullet rain, so t measures the attack's length; 10 s is only a cap.
        for (; t < 10 && State(wizard) == wizard.bulletRainState; t += 1 / 60f)
        {
            Engine.Frame();
            GameObject[] flying = Active("Boss_High_Bullet");
            shots.UnionWith(flying);
            foreach (GameObject shot in flying) peak = Mathf.Max(peak, shot.transform.position.y);
        }
        Assert.InRange(peak, 6.5f, 6.8f); // 5 over the base height of 1.8, half way to the player
        Assert.Equal(15, shots.Count);
        Assert.InRange(t, 3.75f, 4.05f); // one every 0.25 s, counted in whole frames
        Assert.Same(wizard.phases[1], State(wizard));
        Assert.False(wizard.anim.GetBool("IsAttacking"));
        Assert.True(player.healthBar.slider.value < 900); // its shots land on it
    }

    [Fact]
    public void SummonsReturnTheWizardToItsPhaseOnlyWhenAllAreDead()
    {
        Wizard wizard = PhaseOne();
        wizard.ChangeState(wizard.spawnEnemiesState);
        Frames(4.1f); // one every 2 s
        Enemy[] summoned = Active("Small_Demon").Concat(Active("Nymph")).Select(go => go.GetComponent<Enemy>()).ToArray();
        Assert.Equal(2, summoned.Length);
        summoned[0].TakeDamage(30);
        Assert.Same(wizard.spawnEnemiesState, State(wizard));
        summoned[1].TakeDamage(30);
        Assert.Same(wizard.phases[1], State(wizard));
        wizard.ChangeState(wizard.bulletRainState);
        // An enemy dying while the Wizard is in bullet rain must not pull it back to its phase, as
        // a summon's death does in the summoning state.
        Standing(0, -3).TakeDamage(100); // a later room beat
        Assert.Same(wizard.bulletRainState, State(wizard));
    }

    [Fact]
    public void LineOfShotsLandsOnItsMarksAndSplashes()
    {
        Load("Boss Level");
        Talk();
        Player().transform.position = new Vector3(-20, 0, 20); // out of the shots' way
        Wizard wizard = Object.FindObjectOfType<Wizard>();
        new MultipleBulletPreciseSequence("Boss_Bullet", wizard.spells[0], wizard.transform.position, new Vector3(0.5f, 0, -3), new Vector3(1, 0, 0), 0.1f, 10, wizard).Attack();
        HashSet<GameObject> shots = new HashSet<GameObject>();
        for (float t = 0; t < 3; t += 1 / 60f)
        {
            Engine.Frame();
            shots.UnionWith(Active("Boss_Bullet"));
        }
        Assert.Equal(20, shots.Count);
        Assert.Empty(Active("Boss_Bullet"));
        // Each shot must lie within 0.3 of the nearest mark (k + 0.5, 0.5, -3) for a whole k. For
        // x = 3.62, Round(3.12) + 0.5 gives 3.5, a distance of 0.12 on x.
        Assert.All(shots, shot => Assert.InRange((shot.transform.position - new Vector3(System.MathF.Round(shot.transform.position.x - 0.5f) + 0.5f, 0.5f, -3)).magnitude, 0, 0.3f));
        Assert.NotNull(GameObject.Find("FireArea(Clone)")); // the spell's element where they land
    }

    [Fact]
    public void FanFliesAlongItsAnglesAndBurnsThePlayer()
    {
        Load("Boss Level");
        Talk();
        Wizard wizard = Object.FindObjectOfType<Wizard>();
        new SpawnInstantInfiniteBullet("Boss_Infinite_Bullet", wizard.spells[0], wizard.transform.position, -30, 15, 5).Attack();
        Engine.Frame();
        // Sorting by x lines the bullets up with the angles -30, -15, 0, 15 and 30, since sin
        // rises over that range. For i = 0, a = -30 degrees gives x = -4 and z about -6.928.
        Vector3[] v = Active("Boss_Infinite_Bullet").Select(b => b.GetComponent<Rigidbody>().velocity).OrderBy(d => d.x).ToArray();
        Assert.Equal(5, v.Length);
        for (int i = 0; i < 5; i++)
        {
            float a = (-30 + 15 * i) * Mathf.Deg2Rad;
            Assert.Equal(8 * Mathf.Sin(a), v[i].x, 3); // the spell's speed 8
            Assert.Equal(-8 * Mathf.Cos(a), v[i].z, 3);
        }
        Frames(1.2f); // the middle one meets the player at the origin
        Assert.True(Player().healthBar.slider.value <= 90);
        Assert.Contains(Player().GetStatusEffects(), e => e.name == "On Fire");
    }
}
