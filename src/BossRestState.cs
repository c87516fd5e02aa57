/*
 * Pauses the boss for a random two to four seconds, then returns it to the attack state stored in
 * phases at index currentPhase.
 */
using UnityEngine;

public class BossRestState : BaseBossState
{
    private float restTimer;

    public BossRestState(Boss stateMachine) : base("BossRestState", stateMachine)
    {
    }

    public override void Enter()
    {
        // Float Random.Range includes both ends, and a fresh duration is rolled on each entry.
        restTimer = Random.Range(2f, 4f);
        base.Enter();
    }
    
    public override void UpdateLogic()
    {
        restTimer -= Time.deltaTime;
        if (restTimer <= 0)
        {
            stateMachine.ChangeState(stateMachine.phases[stateMachine.currentPhase]);
        }
    }
}
