/*
 * Attack that spawns a fan of straight-flying bullets all at once, 1.75 above the origin, stepping
 * the angle by a fixed offset.
 */
using UnityEngine;

public class SpawnInstantInfiniteBullet : BossAttack
{
    private string _bulletName;
    private Spell _spell;
    protected Vector3 _origin;
    private float _startAngle;
    private float _offsetAngle;
    private int _amount;

    private Boss _boss;

    public SpawnInstantInfiniteBullet(string bulletName, Spell spell, Vector3 origin, float startAngle, float offsetAngle, int amount) : base(bulletName, spell, origin)
    {
        _bulletName = bulletName;
        _spell = spell;
        _origin = origin;
        _startAngle = startAngle;
        _offsetAngle = offsetAngle;
        _amount = amount;
    }

    public override void Attack()
    {
        base.Attack();
        float angle = _startAngle;

        for (int i = 0; i < _amount; i++)
        {
            InfiniteFlyingBullet bullet = PoolerEnemy.Instance.SpawnFromPool(_bulletName, _origin + new Vector3(0, 1.75f, 0), Quaternion.identity).GetComponent<InfiniteFlyingBullet>();
            bullet.damage = _spell.damage;
            bullet.speed = _spell.speed;
            // Angle 0 aims along -Z and 90 along +X. startAngle -30, offsetAngle 15 and amount 5
            // give -30, -15, 0, 15, 30.
            bullet.Init(new Vector3(Mathf.Sin(angle * Mathf.Deg2Rad), 0, -Mathf.Cos(angle * Mathf.Deg2Rad)));
            // Assigned after Init; the bullet's visuals read it only in the deferred
            // ChangeProperties.
            bullet.element = _spell.element;
            angle += _offsetAngle;
        }
    }
}
