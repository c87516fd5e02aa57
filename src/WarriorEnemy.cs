/*
 * Sets up patrol, circling at 2 to 3 units, and a melee charge, starting in patrol.
 */
using UnityEngine;

public class WarriorEnemy : Enemy
{
    private void Awake()
    {
        patrolState = new PatrolState(this);
        circleState = new CircleState(this, 2, 3);
        attackState = new MeleeAttackState(this);
    }

    protected override BaseEnemyState GetInitialState()
    {
        return patrolState;
    }
}
