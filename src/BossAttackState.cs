/*
 * Runs the boss's first attack state. Once per cooldown it rolls one of six outcomes: five fire a
 * bullet pattern built in advance, and the sixth hands control to the long bullet-rain state.
 * Every pattern is built once in the constructor from the boss's first spell and the boss's
 * position at that moment. The state is not a MonoBehaviour, so the coroutine that clears the
 * IsAttacking animator flag a second later is started on the boss.
 */
using UnityEngine;
public class BossAttackState : BaseBossState
{
    private float _attackCooldown;
    private float _attackTimer;

    //Attacks
    MultipleBulletPreciseSequence _groundMiddleV;
    MultipleBulletPreciseSequence _groundMiddleVOpposite;
    MultipleBulletPreciseSequence _groundMiddle;
    SpawnInstantInfiniteBullet _angleMiddleWide;
    SpawnInstantInfiniteBullet _angleMiddleNarrow;
    /// <summary>
    /// The cast to Wizard throws unless the boss passed in is one. The three precise sequences
    /// differ only in their two vectors, with the V pair mirroring each other's z values. The two
    /// infinite-bullet patterns differ in their angle and their last two numbers.
    /// </summary>
    public BossAttackState(Boss stateMachine, float attackCooldown) : base("BossAttackState", stateMachine)
    {
        _attackCooldown = attackCooldown;
        _groundMiddleV = new MultipleBulletPreciseSequence("Boss_Bullet", ((Wizard)stateMachine).spells[0], stateMachine.transform.position, new Vector3(0.5f, 0f, 4f), new Vector3(1, 0, -1.5f), 0.1f, 10, stateMachine);
        _groundMiddleVOpposite = new MultipleBulletPreciseSequence("Boss_Bullet", ((Wizard)stateMachine).spells[0], stateMachine.transform.position, new Vector3(0.5f, 0f, -10), new Vector3(1, 0, 1.5f), 0.1f, 10, stateMachine);
        _groundMiddle = new MultipleBulletPreciseSequence("Boss_Bullet", ((Wizard)stateMachine).spells[0], stateMachine.transform.position, new Vector3(0.5f, 0f, -3f), new Vector3(1, 0, 0), 0.1f, 10, stateMachine);
        _angleMiddleWide = new SpawnInstantInfiniteBullet("Boss_Infinite_Bullet", ((Wizard)stateMachine).spells[0], stateMachine.transform.position, -30f, 5, 15);
        _angleMiddleNarrow = new SpawnInstantInfiniteBullet("Boss_Infinite_Bullet", ((Wizard)stateMachine).spells[0], stateMachine.transform.position, -15f, 5, 7);
    }

    public override void Enter()
    {
        // Starting at the full cooldown makes the first attack come one cooldown after entering,
        // not on the first frame.
        _attackTimer = _attackCooldown;
        base.Enter();
    }

    public override void UpdateLogic()
    {
        _attackTimer -= Time.deltaTime;
        if (_attackTimer <= 0)
        {
            // Integer Random.Range excludes its upper bound, so this yields 0 to 5, giving each
            // case a one-in-six chance.
            int random = Random.Range(0, 6);

            stateMachine.anim.SetBool("IsAttacking", true);

            switch (random)
            {
                case 0:
                    _groundMiddleV.Attack();
                    stateMachine.StartCoroutine(disableAttackAnimationAfter(1f));
                    break;
                case 1:                    
                    _groundMiddleVOpposite.Attack(); 
                    stateMachine.StartCoroutine(disableAttackAnimationAfter(1f));
                    break;
                case 2:
                    _groundMiddle.Attack();
                    stateMachine.StartCoroutine(disableAttackAnimationAfter(1f));
                    break;
                case 3:
                    _angleMiddleWide.Attack();
                    stateMachine.StartCoroutine(disableAttackAnimationAfter(1f));
                    break;
                case 4:
                    _angleMiddleNarrow.Attack();
                    stateMachine.StartCoroutine(disableAttackAnimationAfter(1f));
                    break;
                // No reset coroutine is started before this switch, so IsAttacking is still true
                // when the bullet-rain state is entered.
                case 5:
                    stateMachine.ChangeState(((Wizard)stateMachine).bulletRainStateLong);
                    break;
            }

            // This reset also runs after the switch in case 5, but Enter sets the timer again
            // whenever the boss comes back.
            _attackTimer = _attackCooldown;
        }
    }

    System.Collections.IEnumerator disableAttackAnimationAfter(float time)
    {
        yield return new WaitForSeconds(time);
        stateMachine.anim.SetBool("IsAttacking", false);
    }
}
