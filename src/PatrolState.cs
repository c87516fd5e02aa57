/*
 * Enemy patrol loop: wait, walk toward a random nearby point, stop on arrival and wait again.
 * Every frame it also casts a ray at the player and switches to the circle state once the player
 * is seen. Enter sets a two-second first wait; later waits are one second. The walking direction
 * also drives an animator angle.
 */
using UnityEngine;
public class PatrolState : BaseEnemyState
{
    private Vector3 currentGoal;
    private float moveTimer;
    private float xx, zz;
    private Transform transform;
    public PatrolState(Enemy stateMachine) : base("PatrolState", stateMachine)
    {
    }

    public override void Enter()
    {
        base.Enter();
        moveTimer = 2f;
        transform = stateMachine.transform;
        PickRandomPosition();
        stateMachine.rb.velocity = new Vector3(0,0,0);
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
            // Velocity is recomputed every frame toward the goal. Arrival means being within 1
            // unit in 3D distance.
            stateMachine.rb.velocity = (Vector3.Normalize(currentGoal - transform.position) * stateMachine.baseSpeed) * stateMachine.speedModifier;
            if (Vector3.Distance(transform.position, currentGoal) < 1f)
            {
                stateMachine.rb.velocity = new Vector3(0, 0, 0);
                PickRandomPosition();
                moveTimer = 1f;
            }
        }
        
        //RAY CHECK
        Ray ray = new Ray(transform.position + new Vector3(0, 1.5f ,0), stateMachine.playerTransform.position - transform.position);
        RaycastHit hit;
        // Only the first hit within visionRange on the masked layers counts, so anything in
        // between blocks sight. The state changes only when that collider's object is named
        // Player.
        if (Physics.Raycast(ray, out hit,  stateMachine.visionRange, stateMachine.playerRaycastLayerMask))
        {
            if (hit.collider.gameObject.name == "Player")
            {
                stateMachine.ChangeState(stateMachine.circleState);
                Debug.DrawLine(ray.origin, hit.point, Color.green);
            }
            else
            {
                Debug.DrawLine(ray.origin, hit.point, Color.red);
            }
        }
            xx = stateMachine.rb.velocity.x;
            zz = stateMachine.rb.velocity.z;
            if (stateMachine.anim != null)
            {
                if (Mathf.Abs(stateMachine.rb.velocity.x) > Mathf.Epsilon || Mathf.Abs(stateMachine.rb.velocity.z) > Mathf.Epsilon)
                {
                    // Degree is the signed angle from the horizontal velocity to +z: moving along
                    // +z gives 0, along +x gives 90, along -x gives -90. It keeps its last value
                    // while the enemy stands still.
                    stateMachine.anim.SetFloat("Degree", Vector2.SignedAngle(new Vector2(xx, zz), new Vector2(0, 1)));
                }
            }
    }

    private void PickRandomPosition()
    {
        // Integer Random.Range excludes its maximum, so the offsets run from -5 to 4.
        currentGoal = stateMachine.transform.position + new Vector3(Random.Range(-5, 5), 0, Random.Range(-5, 5));
        //Ray hit
        RaycastHit hit;
        // A ray from 2 units up, aimed down and outward with its own random offsets, replaces the
        // goal with the ground point it hits within 10 units, flattened to y 0.
        Ray ray = new Ray(transform.position + new Vector3(0, 2f, 0), new Vector3(Random.Range(-5, 5), -2, Random.Range(-5, 5)));
        if (Physics.Raycast(ray,out hit, 10))
        {
            currentGoal = new Vector3(hit.point.x, 0, hit.point.z);
        }
    }
    
}
