/*
 * Stands for 2 seconds, then fires one pooled "Fire_Demon_Bullet" at the player's position raised
 * 1 unit, and returns to circleState. The spell is loaded from Resources on every Enter, and Enter
 * must run before UpdateLogic.
 */
using UnityEngine;

public class WindUpShootingState : BaseEnemyState
{
    protected Transform transform;
    PoolerEnemy objPooler;
    Spell spell;
    private float chargeUpTimer = 2f;

    public WindUpShootingState(Enemy stateMachine) : base("MeleeAttackState", stateMachine)
    {
    }

    public override void Enter()
    {
        base.Enter();
        transform = stateMachine.transform;
        objPooler = PoolerEnemy.Instance;
        chargeUpTimer = 2f;
        spell = Resources.Load<Spell>("Spells/DemonFireSpell");
    }

    public override void UpdateLogic()
    {
        base.UpdateLogic();

        // A strict check placed before the decrement, so it fires on the first call after the
        // timer has gone below zero.
        if(chargeUpTimer < 0)
        {
            GameObject bulletGO = objPooler.SpawnFromPool("Fire_Demon_Bullet", transform.position + new Vector3(0, 1, 0), Quaternion.identity);
            Bullet bullet = bulletGO.GetComponent<Bullet>();
            bullet.destination = stateMachine.playerTransform.position + new Vector3(0, 1, 0);
            bullet.damage = spell.damage + stateMachine.attackDamage;
            bullet.speed = spell.speed;
            bullet.CalcDistance();
            bullet.element = spell.element;
            stateMachine.ChangeState(stateMachine.circleState);
        }
        chargeUpTimer -= Time.deltaTime;
    }


}
