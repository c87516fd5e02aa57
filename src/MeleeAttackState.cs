/*
 * Charges the player at twice the walking speed, deals attackDamage once on coming within 1 unit,
 * and goes back to circling. It gives up and patrols after 5 seconds in the state, or after 2
 * seconds of the sight ray hitting something other than the player.
 */
using UnityEngine;

public class MeleeAttackState : BaseEnemyState
{
    protected Transform transform;
    protected float xx, zz;
    /// <summary>
    /// Enter resets both timers to these same values.
    /// </summary>
    float LOSLossTimer = 2;
    float attackTimer = 5;
    public MeleeAttackState(Enemy stateMachine) : base("MeleeAttackState", stateMachine)
    {
    }

    public override void Enter()
    {
        base.Enter();
        transform = stateMachine.transform;
        LOSLossTimer = 2f;
        attackTimer = 5f;
    }

    public override void UpdateLogic()
    {
        base.UpdateLogic();

        stateMachine.rb.velocity = Vector3.Normalize(stateMachine.playerTransform.position - transform.position) * stateMachine.baseSpeed * stateMachine.speedModifier * 2 ;

        // Damage lands once per contact because the state leaves for circleState right away.
        if(Vector3.Distance(transform.position, stateMachine.playerTransform.position) < 1)
        {
            stateMachine.playerTransform.GetComponent<Character>().TakeDamage(stateMachine.attackDamage);
            stateMachine.ChangeState(stateMachine.circleState);
        }

        Ray ray = new Ray(transform.position + new Vector3(0, 1.5f, 0), stateMachine.playerTransform.position - transform.position);

        // A ray that hits nothing leaves LOSLossTimer untouched, so only a blocked view counts
        // down.
        if (Physics.Raycast(ray, out RaycastHit hit, stateMachine.visionRange, stateMachine.playerRaycastLayerMask))
        {
            if (hit.collider.gameObject.name == "Player")
            {
                Debug.DrawLine(ray.origin, hit.point, Color.green);
                LOSLossTimer = 2f;
            }
            else
            {
                // Checked before the decrement, so the switch comes one blocked frame after the
                // timer reaches zero.
                if(LOSLossTimer <= 0)
                {
                    stateMachine.ChangeState(stateMachine.patrolState);
                }
                Debug.DrawLine(ray.origin, hit.point, Color.red);
                LOSLossTimer -= Time.deltaTime;
            }
        }
        xx = stateMachine.playerTransform.position.x - transform.position.x;
        zz = stateMachine.playerTransform.position.z - transform.position.z;

        if (stateMachine.anim != null)
        {
            stateMachine.anim.SetFloat("Degree", Vector2.SignedAngle(new Vector2(xx, zz), new Vector2(0, 1)));
        }
        // Strict comparison: a timer of exactly 0 still allows one more frame.
        if(attackTimer < 0 )
        {
            stateMachine.ChangeState(stateMachine.patrolState);
        }
        attackTimer -= Time.deltaTime;
    }

}
