/*
 * Holds an enemy inside a distance band around the player until a random delay runs out, then
 * switches to the attack state. A sight ray that hits anything not named "Player" sends it to
 * patrol instead. Enter must run first, as it sets the transform and the timer.
 */
using UnityEngine;

public class CircleState : BaseEnemyState
{
    protected Transform transform;
    protected float xx, zz;

    float attackTimer;
    float minRange;
    float maxRange;

    public CircleState(Enemy stateMachine, float minRange, float maxRange) : base("CircleState", stateMachine)
    {
        this.minRange = minRange;
        this.maxRange = maxRange;
    }

    public override void Enter()
    {
        // Re-rolled on each Enter, so every circling phase lasts a different time.
        attackTimer = Random.Range(stateMachine.minAttackDelay, stateMachine.maxAttackDelay);
        base.Enter();
        transform = stateMachine.transform;
    }

    public override void UpdateLogic()
    {
        base.UpdateLogic();
        // Outside the band it walks toward or away from the player at baseSpeed times
        // speedModifier, e.g. 3 units per second for 3 and 1; inside the band it stops.
        if(Vector3.Distance(transform.position,stateMachine.playerTransform.position) > maxRange)
        {
            stateMachine.rb.velocity = Vector3.Normalize(stateMachine.playerTransform.position - transform.position) * stateMachine.baseSpeed * stateMachine.speedModifier;
        }
        else if (Vector3.Distance(transform.position, stateMachine.playerTransform.position) < minRange)
        {
            stateMachine.rb.velocity = -Vector3.Normalize(stateMachine.playerTransform.position - transform.position) * stateMachine.baseSpeed * stateMachine.speedModifier;
        }
        else
        {
            stateMachine.rb.velocity = new Vector3(0, 0, 0);
        }

        Ray ray = new Ray(transform.position + new Vector3(0, 1.5f, 0), stateMachine.playerTransform.position - transform.position);

        // This switch comes before the sight check, and the rest of the call still runs.
        if (attackTimer <= 0)
        {
            stateMachine.ChangeState(stateMachine.attackState);
        }

        if (Physics.Raycast(ray, out RaycastHit hit, stateMachine.visionRange, stateMachine.playerRaycastLayerMask))
        {
            if (hit.collider.gameObject.name == "Player")
            {
                Debug.DrawLine(ray.origin, hit.point, Color.green);

            }
            else
            {
                stateMachine.ChangeState(stateMachine.patrolState);
                Debug.DrawLine(ray.origin, hit.point, Color.red);
            }
        }
        xx = stateMachine.playerTransform.position.x - transform.position.x;
        zz = stateMachine.playerTransform.position.z - transform.position.z;

        if (stateMachine.anim != null)
        {
            // A player on +z gives 0 degrees, one on the +x side 90, and one on the -x side -90.
            stateMachine.anim.SetFloat("Degree", Vector2.SignedAngle(new Vector2(xx, zz), new Vector2(0, 1)));
        }
        attackTimer -= Time.deltaTime;
    }
}
