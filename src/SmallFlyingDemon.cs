/*
 * Swaps in a strafing shooter that circles at 4 to 5 units using its spell.
 */
using UnityEngine;

public class SmallFlyingDemon : ShootingEnemy
{
    public Spell spell;
    private void Awake()
    {
        patrolState = new PatrolState(this);
        circleState = new QuickCircleShootState(this, 4, 5, spell);
    }
}
