/*
 * Drives the boss's second phase without firing any bullets itself. Once per cooldown it raises
 * the IsAttacking flag and moves the boss into another state: rolls 0 and 1 both go to enemy
 * spawning and roll 2 goes to bullet rain, so spawning is picked two times in three.
 */
using UnityEngine;

public class BossAttackStatePhase2 : BaseBossState
{
    private float _attackCooldown;
    private float _attackTimer;

    public BossAttackStatePhase2(Boss stateMachine, float attackCooldown) : base("BossAttackState", stateMachine)
    {
        _attackCooldown = attackCooldown;
    }

    public override void Enter()
    {
        // A cooldown of 3 means three idle seconds after every entry before the first roll.
        _attackTimer = _attackCooldown;
        base.Enter();
    }

    public override void UpdateLogic()
    {
        _attackTimer -= Time.deltaTime;
        if (_attackTimer <= 0)
        {
            int random = Random.Range(0, 3);
            // The flag is left on when the state changes; in the spawning state it is cleared as
            // the last enemy appears.
            stateMachine.anim.SetBool("IsAttacking", true);

            switch (random)
            {
                case 0:
                    stateMachine.ChangeState(((Wizard)stateMachine).spawnEnemiesState);
                    break;
                case 1:
                    stateMachine.ChangeState(((Wizard)stateMachine).spawnEnemiesState);
                    break;
                case 2:
                    stateMachine.ChangeState(((Wizard)stateMachine).bulletRainState);
                    break;
            }

            _attackTimer = _attackCooldown;
        }
    }

    System.Collections.IEnumerator disableAttackAnimationAfter(float time)
    {
        yield return new WaitForSeconds(time);
        stateMachine.anim.SetBool("IsAttacking", false);
    }
}
