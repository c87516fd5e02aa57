/*
 * Sets up patrol, circling at 4 to 5 units, and a wind-up shot, starting in patrol.
 */
using UnityEngine;

public class ShootingEnemy : Enemy
{
    private void Awake()
    {
        patrolState = new PatrolState(this);
        circleState = new CircleState(this, 4, 5);
        attackState = new WindUpShootingState(this);
    }

    protected override BaseEnemyState GetInitialState()
    {
        return patrolState;
    }
}
