/*
 * Each call with the player in sight makes the slime jump toward them, at most 5 units at a time.
 * Otherwise it halts and, after 2 seconds without sight, returns to patrol.
 */
using UnityEngine;

public class SlimeAttackState : BaseEnemyState
{
    protected Transform transform;
    protected float xx, zz;

    float _jumpTimer;

    Slime slime;
    float LOSLossTimer = 2;

    public SlimeAttackState(Enemy stateMachine) : base("SlimeAttackState", stateMachine)
    {
        slime = (Slime)stateMachine;
    }

    public override void Enter()
    {
        base.Enter();
        transform = stateMachine.transform;
        LOSLossTimer = 2f;
        _jumpTimer = 0.5f;
    }

    public override void UpdateLogic()
    {
        base.UpdateLogic();

        Ray ray = new Ray(transform.position + new Vector3(0, 1.5f, 0), stateMachine.playerTransform.position - transform.position);

        // A miss and a hit on something else both take the else branch.
        if(Physics.Raycast(ray, out RaycastHit hit, stateMachine.visionRange, stateMachine.playerRaycastLayerMask) && hit.collider.gameObject.name == "Player")
        {
            Debug.DrawLine(ray.origin, hit.point, Color.green);
            LOSLossTimer = 2f;
            if(Vector3.Distance(transform.position, stateMachine.playerTransform.position) > 5f)
            {
                // With the player 8 units away, the target lies 5 units along the flat direction
                // to the hit point, landing 3 short.
                slime.JumpTo(transform.position + (Vector3.Normalize(new Vector3(hit.point.x, transform.position.y, hit.point.z) - transform.position) * 5));
            }
            else
            {
                // Within 5 units it jumps onto the player's position.
                slime.JumpTo(stateMachine.playerTransform.position);
            }
        }
        else
        {
            stateMachine.rb.velocity = new Vector3(0, 0, 0);
            // Checked before the decrement, so the switch comes one frame after the timer reaches
            // zero.
            if(LOSLossTimer <= 0)
            {
                stateMachine.ChangeState(stateMachine.patrolState);
            }
            Debug.DrawLine(ray.origin, hit.point, Color.red);
            LOSLossTimer -= Time.deltaTime;
        }


        xx = stateMachine.playerTransform.position.x - transform.position.x;
        zz = stateMachine.playerTransform.position.z - transform.position.z;

        if (stateMachine.anim != null)
        {
            stateMachine.anim.SetFloat("Degree", Vector2.SignedAngle(new Vector2(xx, zz), new Vector2(0, 1)));
        }
    }
}
