/*
 * Base for boss attack patterns that fire pooled Bullet projectiles from an origin fixed at
 * construction. Subclasses override Attack and call ShootAt once for each target point.
 */
using UnityEngine;

public class BossAttack
{
    private string _bulletName;
    private Spell _spell;
    protected Vector3 _origin;

    public BossAttack(string bulletName, Spell spell, Vector3 origin) 
    {
        _bulletName = bulletName;
        _spell = spell;
        _origin = origin;
    }

    public virtual void Attack() 
    {

    }

    protected void ShootAt(Vector3 target)
    {
        Bullet bullet = PoolerEnemy.Instance.SpawnFromPool(_bulletName, _origin + new Vector3(0, 1, 0), Quaternion.identity).GetComponent<Bullet>();
        bullet.destination = target + new Vector3(0, 1.5f, 0);
        bullet.damage = _spell.damage;
        bullet.speed = _spell.speed;
        // Runs after destination is set, since the distance is measured to it.
        bullet.CalcDistance();
        bullet.element = _spell.element;
    }
}
