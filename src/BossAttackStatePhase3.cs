/*
 * Runs the boss's third attack state, which follows the same timer-and-roll loop as the first
 * phase but with its own patterns. It rolls seven outcomes: six fire one of four pre-built
 * patterns and start a one-second coroutine on the boss to clear IsAttacking, and one switches to
 * the bullet-rain state. The patterns are built once, from the first spell and the boss position
 * at construction time.
 */
using UnityEngine;
public class BossAttackStatePhase3 : BaseBossState
{
    private float _attackCooldown;
    private float _attackTimer;

    //Attacks
    MultipleBulletPreciseSequence _groundSides;
    MultipleBulletPreciseSequence _groundSidesOpposite;
    SpawnInstantInfiniteBullet _angleMiddleNarrow;
    SpawnInstantInfiniteBullet _angleMiddleNarrow2;
    /// <summary>
    /// The two side sequences share a start x of -6 and differ in start z and in the sign of the z
    /// step. The two narrow infinite patterns differ in angle, -45 against -17.5, and in their last
    /// two numbers.
    /// </summary>
    public BossAttackStatePhase3(Boss stateMachine, float attackCooldown) : base("BossAttackState3", stateMachine)
    {
        _attackCooldown = attackCooldown;
        _groundSides = new MultipleBulletPreciseSequence("Boss_Bullet", ((Wizard)stateMachine).spells[0], stateMachine.transform.position, new Vector3(-6, 0, 4f), new Vector3(0.75f, 0, -0.75f), 0.1f, 7, stateMachine);
        _groundSidesOpposite = new MultipleBulletPreciseSequence("Boss_Bullet", ((Wizard)stateMachine).spells[0], stateMachine.transform.position, new Vector3(-6, 0, -10), new Vector3(0.75f, 0, 0.75f), 0.1f, 7, stateMachine);
        _angleMiddleNarrow = new SpawnInstantInfiniteBullet("Boss_Infinite_Bullet", ((Wizard)stateMachine).spells[0], stateMachine.transform.position, -45f, 15, 7);
        _angleMiddleNarrow2 = new SpawnInstantInfiniteBullet("Boss_Infinite_Bullet", ((Wizard)stateMachine).spells[0], stateMachine.transform.position, -17.5f, 5, 8);
    }

    public override void Enter()
    {
        _attackTimer = _attackCooldown;
        base.Enter();
    }

    public override void UpdateLogic()
    {
        _attackTimer -= Time.deltaTime;
        if (_attackTimer <= 0)
        {
            // Seven cases with cases 5 and 6 repeating 0 and 1, so each narrow pattern has a 2/7
            // chance, each side pattern 1/7, and bullet rain 1/7.
            int random = Random.Range(0, 7);

            stateMachine.anim.SetBool("IsAttacking", true);

            switch (random)
            {
                case 0:
                    _angleMiddleNarrow.Attack();
                    stateMachine.StartCoroutine(disableAttackAnimationAfter(1f));
                    break;
                case 1:
                    _angleMiddleNarrow2.Attack();
                    stateMachine.StartCoroutine(disableAttackAnimationAfter(1f));
                    break;
                case 2:
                    _groundSides.Attack();
                    stateMachine.StartCoroutine(disableAttackAnimationAfter(1f));
                    break;
                case 3:
                    _groundSidesOpposite.Attack();
                    stateMachine.StartCoroutine(disableAttackAnimationAfter(1f));
                    break;
                case 4:
                    // This branch starts no reset coroutine, so the flag stays true into bullet
                    // rain.
                    stateMachine.ChangeState(((Wizard)stateMachine).bulletRainState);
                    break;
                case 5:
                    _angleMiddleNarrow.Attack();
                    stateMachine.StartCoroutine(disableAttackAnimationAfter(1f));
                    break;
                case 6:
                    _angleMiddleNarrow2.Attack();
                    stateMachine.StartCoroutine(disableAttackAnimationAfter(1f));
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
