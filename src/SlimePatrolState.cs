/*
 * Idles for 2 seconds after Enter, then jumps toward random nearby goals, and switches to the
 * attack state once the sight ray hits the player. moveTimer is set only in Enter, so after it
 * runs out each call jumps to the current goal and picks another.
 */
using UnityEngine;

public class SlimePatrolState : BaseEnemyState
{
    Vector3 currentGoal;
    float moveTimer;

    protected float xx, zz;
    protected Transform transform;

    Slime slime;

    public SlimePatrolState(Enemy stateMachine) : base("SlimePatrolState", stateMachine)
    {
        slime = (Slime)stateMachine;
    }

    public override void Enter()
    {
        base.Enter();
        moveTimer = 2f;
        transform = stateMachine.transform;
        PickRandomPosition();
        stateMachine.rb.velocity = new Vector3(0, 0, 0);
    }

    public override void UpdateLogic()
    {
        base.UpdateLogic();
        if (moveTimer > 0)
        {
            moveTimer -= Time.deltaTime;
        }
        else
        {
            slime.JumpTo(currentGoal);
            PickRandomPosition();

        }

        Ray ray = new Ray(transform.position + new Vector3(0, 1.5f, 0), stateMachine.playerTransform.position - transform.position);

        if (Physics.Raycast(ray, out RaycastHit hit, stateMachine.visionRange, stateMachine.playerRaycastLayerMask))
        {
            if (hit.collider.gameObject.name == "Player")
            {
                stateMachine.ChangeState(stateMachine.attackState);
                Debug.DrawLine(ray.origin, hit.point, Color.green);
            }
            else
            {
                Debug.DrawLine(ray.origin, hit.point, Color.red);
            }
        }

        // Facing follows velocity and is only updated while moving, so a halted slime keeps its
        // last angle.
        xx = stateMachine.rb.velocity.x;
        zz = stateMachine.rb.velocity.z;

        if (stateMachine.anim != null)
        {
            if (Mathf.Abs(stateMachine.rb.velocity.x) > Mathf.Epsilon || Mathf.Abs(stateMachine.rb.velocity.z) > Mathf.Epsilon)
            {
                stateMachine.anim.SetFloat("Degree", Vector2.SignedAngle(new Vector2(xx, zz), new Vector2(0, 1)));
            }
        }
    }

    void PickRandomPosition()
    {
        // The int overload of Random.Range excludes the max, so the offsets run from -5 to 4.
        currentGoal = (stateMachine.transform.position + new Vector3(Random.Range(-5, 5), 0, Random.Range(-5, 5)));
        // Uses an independent random direction, downward and sideways; a hit within 10 units
        // replaces the goal with that point at y 0.
        Ray ray = new Ray(transform.position + new Vector3(0, 2f, 0), new Vector3(Random.Range(-5, 5), -2, Random.Range(-5, 5)));

        if (Physics.Raycast(ray, out RaycastHit hit, 10))
        {
            currentGoal = new Vector3(hit.point.x, 0, hit.point.z);
        }

    }
    
}
