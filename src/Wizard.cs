/*
 * Builds its state objects in Awake, before Start asks for the initial rest state. Each frame it
 * advances phases from hit-point thresholds. On death it starts dialogue and reports the win
 * before deactivating.
 */
using UnityEngine;

public class Wizard : Boss
{
    public Spell[] spells;

    public BaseBossState bulletRainStateLong;
    public BaseBossState bulletRainState;
    public BaseBossState spawnEnemiesState;

    public DialogueTrigger dialogueTrigger;

    private void Awake()
    {
        rest = new BossRestState(this);
        phases = new BaseBossState[3];
        phases[0] = new BossAttackState(this, 2f);
        phases[1] = new BossAttackStatePhase2(this, 1f);
        phases[2] = new BossAttackStatePhase3(this, 1.25f);
        bulletRainStateLong = new BossBulletRainState(this, 0.4f, 20);
        bulletRainState = new BossBulletRainState(this, 0.25f, 15);
        spawnEnemiesState = new BossSpawnEnemiesState(this, 2f, 5);
    }

    public override void Update()
    {
        base.Update();

        // With baseHP 300, phase 1 starts below 200 and phase 2 below 100. Only one phase advances
        // per frame, so a drop from 250 to 50 reaches phase 2 on the next frame.
        if (currentPhase == 0 && _hp < baseHP / 3 * 2)
        {
            SwitchPhase(1);
        }
        else if (currentPhase == 1 && _hp < baseHP / 3)
        {
            SwitchPhase(2);
        }
    }

    protected override BaseBossState GetInitialState()
    {
        return rest;
    }

    protected override void OnDeath()
    {
        dialogueTrigger.TriggerDialogue();
        ProgressionEventSystem.Instance.BeatBoss();
        base.OnDeath();
    }
}
