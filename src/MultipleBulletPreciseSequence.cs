/*
 * Attack that fires a timed line of aimed shots. It runs as a coroutine on the boss, so the shots
 * are spread over several frames.
 */
using System.Collections;
using UnityEngine;

public class MultipleBulletPreciseSequence : BossAttack
{

    private Vector3 _start;
    private Vector3 _offset;
    private float _delay;
    private int _amount;

    private Boss _boss;
    private bool _isSymetrical;

    public MultipleBulletPreciseSequence(
    string bulletName,
    Spell spell,
    Vector3 origin,
    Vector3 start,
    Vector3 offset,
    float delay,
    int amount,
    Boss boss,
    bool isSymetrical = true) : base(bulletName, spell, origin)
    {
        _start = start;
        _offset = offset;
        _delay = delay;
        _amount = amount;
        _boss = boss;
        _isSymetrical = isSymetrical;
    }

    public override void Attack()
    {
        base.Attack();
        _boss.StartCoroutine(attackSequence());
    }

    IEnumerator attackSequence()
    {
        Vector3 nextAttackPosition = _start;

        for (int i = 0; i < _amount; i++)
        {
            // Waits before every shot, so the first comes after one delay and amount shots take
            // amount × delay seconds.
            yield return new WaitForSeconds(_delay);
            ShootAt(nextAttackPosition);
            if (_isSymetrical)
            {
                // Mirror shot with world X negated. Start (2,0,5), offset (1,0,0) and amount 3
                // give x = 2, 3, 4 and -2, -3, -4.
                ShootAt(new Vector3(nextAttackPosition.x * -1f, nextAttackPosition.y, nextAttackPosition.z));
            }
            nextAttackPosition += _offset;
        }
        yield return true;
    }
}
