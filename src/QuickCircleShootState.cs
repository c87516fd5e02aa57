/*
 * Circles the player like CircleState but adds noise-driven sideways strafing, and fires pooled
 * bullets on a random delay without leaving the state. It falls back to patrol after 1 second of
 * the sight ray hitting something other than the player. Enter must run first to set the
 * transform, pooler, noise offset and timers. The base state is given the name "CircleState".
 */
using UnityEngine;

public class QuickCircleShootState : BaseEnemyState
{
    protected Transform transform;
    protected float xx, zz;

    float attackTimer;
    float minRange;
    float maxRange;

    PoolerEnemy objPooler;
    Spell spell;

    /// <summary>
    /// Per-Enter offset into the noise field, so enemies that entered separately strafe out of
    /// step.
    /// </summary>
    float _randomOffset;
    float _lineOfSightLossTimer;

    public QuickCircleShootState(Enemy stateMachine, float minRange, float maxRange, Spell spell) : base("CircleState", stateMachine)
    {
        this.minRange = minRange;
        this.maxRange = maxRange;
        this.spell = spell;
    }

    public override void Enter()
    {
        attackTimer = Random.Range(stateMachine.minAttackDelay, stateMachine.maxAttackDelay);
        base.Enter();
        transform = stateMachine.transform;
        objPooler = PoolerEnemy.Instance;
        _randomOffset = Random.Range(0f, 1000);
        _lineOfSightLossTimer = 1f;

    }

    public override void UpdateLogic()
    {
        base.UpdateLogic();

        float distance = Vector3.Distance(transform.position, stateMachine.playerTransform.position);

        if (distance > maxRange)
        {
            stateMachine.rb.velocity = Vector3.Normalize(stateMachine.playerTransform.position - transform.position) * stateMachine.baseSpeed * stateMachine.speedModifier;
        }
        else if (distance < minRange)
        {
            stateMachine.rb.velocity = -Vector3.Normalize(stateMachine.playerTransform.position - transform.position) * stateMachine.baseSpeed * stateMachine.speedModifier;
        }
        else
        {
            stateMachine.rb.velocity = new Vector3(0, 0, 0);
        }

        // Horizontal direction from the player to the enemy, turned 90 degrees: an enemy 4 units
        // on the +x side of the player gives strafeX 0 and strafeZ -1.
        float strafeZ = -((transform.position.x - stateMachine.playerTransform.position.x) / distance);
        float strafeX = (transform.position.z - stateMachine.playerTransform.position.z) / distance;

        // Only the second sample is halved, so the sum lies roughly in 0 to 1.5. Times 2 minus 1.5
        // gives about -1.5 to 1.5, and the sign picks the strafe direction.
        float noise = (Mathf.PerlinNoise(Time.time * 0.5f, _randomOffset) + Mathf.PerlinNoise(Time.time * 1f, _randomOffset+5) / 2) * 2 -  1.5f;

        // Added on top of the approach or retreat velocity, so strafing can reach about 4.5 times
        // baseSpeed times speedModifier.
        stateMachine.rb.velocity += new Vector3(strafeX, 0, strafeZ) * stateMachine.baseSpeed * stateMachine.speedModifier * noise * 3;

        Ray ray = new Ray(transform.position + new Vector3(0, 1.5f, 0), stateMachine.playerTransform.position - transform.position);


        // Firing re-rolls the delay and keeps the state, unlike CircleState.
        if (attackTimer <= 0)
        {
            GameObject bulletGO = objPooler.SpawnFromPool("Universal_Enemy_Bullet", transform.position + new Vector3(0, 1f, 0), Quaternion.identity);
            Bullet bullet = bulletGO.GetComponent<Bullet>();
            // Aims at the player's position at firing time, raised 1 unit; CalcDistance is called
            // after destination and speed are set.
            bullet.destination = stateMachine.playerTransform.position + new Vector3(0, 1, 0);
            bullet.damage = spell.damage + stateMachine.attackDamage;
            bullet.speed = spell.speed;
            bullet.CalcDistance();
            bullet.element = spell.element;
            attackTimer = Random.Range(stateMachine.minAttackDelay, stateMachine.maxAttackDelay);
        }

        if (Physics.Raycast(ray, out RaycastHit hit, stateMachine.visionRange, stateMachine.playerRaycastLayerMask))
        {
            if (hit.collider.gameObject.name == "Player")
            {
                Debug.DrawLine(ray.origin, hit.point, Color.green);
                _lineOfSightLossTimer = 1f;
            }
            else
            {
                _lineOfSightLossTimer -= Time.deltaTime;
                if(_lineOfSightLossTimer <= 0)
                {
                    stateMachine.ChangeState(stateMachine.patrolState);
                }
                Debug.DrawLine(ray.origin, hit.point, Color.red);
            }
        }


        xx = stateMachine.playerTransform.position.x - transform.position.x;
        zz = stateMachine.playerTransform.position.z - transform.position.z;

        if (stateMachine.anim != null)
        {
            stateMachine.anim.SetFloat("Degree", Vector2.SignedAngle(new Vector2(xx, zz), new Vector2(0, 1)));
        }

        attackTimer -= Time.deltaTime;
    }
}
