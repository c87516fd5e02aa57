/*
 * Enemy state that waits a random delay, then fires an Attack trigger once a ray reaches the
 * player. Each frame it also feeds the animator the player's angle around the enemy.
 */
using UnityEngine;

public class ShootAndHideState : BaseEnemyState
{
    private Transform transform;

    private float _attackTimer;
    private float xx;
    private float zz;

    public ShootAndHideState(Enemy stateMachine) : base("ShootAndHideState", stateMachine)
    {
    }

    public override void Enter()
    {
        base.Enter();
        transform = stateMachine.transform;

        // Float Random.Range includes both ends, so the delay lies between the min and max attack
        // delays.
        _attackTimer = Random.Range(stateMachine.minAttackDelay, stateMachine.maxAttackDelay);
    }

    public override void UpdateLogic()
    {
        base.UpdateLogic();

        //On cherche s'il voit le joueur
        if(_attackTimer > 0)
        {
            _attackTimer -= Time.deltaTime;
        }
        else
        {
            RaycastHit hit;
            // The ray starts 1.5 units up and is cast every frame after the delay until it hits an
            // object named Player within visionRange on the given layers.
            if (Physics.Raycast(new Ray(transform.position + new Vector3(0, 1.5f, 0), stateMachine.playerTransform.position - transform.position), out hit, stateMachine.visionRange, stateMachine.playerRaycastLayerMask))
            {
                if (hit.collider.gameObject.name == "Player")
                {
                    stateMachine.anim.SetTrigger("Attack");
                    // The delay restarts only after a hit.
                    _attackTimer = Random.Range(stateMachine.minAttackDelay, stateMachine.maxAttackDelay);
                }
            }
        }

        xx = stateMachine.playerTransform.position.x - transform.position.x;
        zz = stateMachine.playerTransform.position.z - transform.position.z;

        //Pour avoir l'animation dans la bonne position
        if(stateMachine.anim != null)
            stateMachine.anim.SetFloat("Degree", Vector2.SignedAngle(new Vector2(xx, zz), new Vector2(0, 1)));
    }
}
