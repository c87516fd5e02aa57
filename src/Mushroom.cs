/*
 * Enemy that ignores damage and status effects while hidden and shoots single bullets at the
 * player while exposed. Its only state is ShootAndHideState. Hide and UnHide toggle the hidden
 * flag, and hiding also wipes its status effects.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mushroom : Enemy
{
    private PoolerEnemy _objPooler;
    private bool _isHidden = true;

    /// <summary>
    /// Supplies the damage, speed and element of every shot.
    /// </summary>
    [SerializeField] private Spell _spell;
    private void Awake()
    {
        patrolState = new ShootAndHideState(this);
        _objPooler = PoolerEnemy.Instance;
    }

    protected override BaseEnemyState GetInitialState()
    {
        return patrolState;
    }

    public override void TakeDamage(float damage)
    {
        if (!_isHidden)
        {
            base.TakeDamage(damage);
        }
    }

    public override void ApplyStatusEffect(StatusEffect statusEffect)
    {
        if (!_isHidden)
        {
            base.ApplyStatusEffect(statusEffect);
        }
    }

    public void ShootAtPlayer()
    {
        Bullet bullet = _objPooler.SpawnFromPool("Universal_Enemy_Bullet", transform.position + new Vector3(0, 1f, 0), Quaternion.identity).GetComponent<Bullet>();
        // The bullet leaves one unit above the mushroom and aims one unit above the player's
        // current position.
        bullet.destination = playerTransform.position + new Vector3(0, 1f, 0);
        // Damage is the spell's damage plus the enemy's own attackDamage.
        bullet.damage = _spell.damage + attackDamage;
        bullet.speed = _spell.speed;
        bullet.CalcDistance();
        bullet.element = _spell.element;
    }

    public void Hide()
    {
        _isHidden = true;
        // A new empty list replaces the old one, so the health bar must be given the new reference
        // before refreshing.
        statusEffects = new List<StatusEffect>();
        healthBar.SetStatusEffectList(statusEffects);
        healthBar.RefreshStatusDisplay();
    }

    public void UnHide()
    {
        _isHidden = false;
    }
}
