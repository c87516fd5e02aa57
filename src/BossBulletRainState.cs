/*
 * Fires a set number of arcing HighBossBullet shots at the player, one per cooldown, using the
 * Wizard's first spell. It then returns control to the state for the boss's current phase.
 */
using UnityEngine;

public class BossBulletRainState : BaseBossState
{
    private float _attackCooldown;
    private float _attackTimer;
    private float _attackCount;
    private float _attacksLeft;

    public BossBulletRainState(Boss stateMachine, float attackCooldown, float attackCount) : base("BossBulletRainState", stateMachine)
    {
        _attackCooldown = attackCooldown;
        _attackCount = attackCount;
    }

    public override void Enter()
    {
        // Reset on every Enter so the same state object can be reused. The first shot comes one
        // cooldown after entering, so 20 shots at 0.4 s take 8 s.
        _attackTimer = _attackCooldown;
        _attacksLeft = _attackCount;
        base.Enter();
    }

    public override void UpdateLogic()
    {
        _attackTimer -= Time.deltaTime;

        if (_attackTimer <= 0)
        {
            // The cast needs the owning boss to be a Wizard.
            Spell spell = ((Wizard)stateMachine).spells[0];
            
            HighBossBullet bullet = PoolerEnemy.Instance.SpawnFromPool("Boss_High_Bullet", stateMachine.transform.position + new Vector3(0, 1, 0), Quaternion.identity).GetComponent<HighBossBullet>();
            bullet.destination = stateMachine.playerTransform.position + new Vector3(0, 1.5f, 0);
            bullet.damage = spell.damage;
            bullet.speed = spell.speed;
            bullet.CalcDistance();
            bullet.element = spell.element;

            _attackTimer = _attackCooldown;
            _attacksLeft--;
        }

        if (_attacksLeft <= 0)
            stateMachine.ChangeState(stateMachine.phases[stateMachine.currentPhase]);
    }

    public override void Exit()
    {
        base.Exit();
        if (stateMachine.anim)
        {
            stateMachine.anim.SetBool("IsAttacking", false);
        }
    }
}
