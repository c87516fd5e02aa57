/*
 * Fires pooled bullets at the floor point under the mouse while the left button is held and the
 * wand has reloaded. Damage, speed, spread, element and area size come from the current wand and
 * its spell.
 */
using UnityEngine;

public class SpawnerBullet : MonoBehaviour
{
    private Pooler objPooler;

    public Wand currentWand;
    private float reloadTimer = 0;
    public LayerMask floor;

    [HideInInspector] public float damageMultiplier = 1;
    [HideInInspector] public float reloadTimerMultiplier = 1;

    private void Start()
    {
        objPooler = Pooler.Instance;
    }

    private void Update()
    {
        if (reloadTimer >= currentWand.reloadTime)
        {
            // Firing is refused while time is nearly frozen, as it is when the pause panel or
            // inventory is open.
            if (Input.GetMouseButton(0) && Time.timeScale > 0.05)
            {
                Vector3 mousePos = Input.mousePosition;

                Ray mouseRay = Camera.main.ScreenPointToRay(mousePos);
                RaycastHit hit;
                if (Physics.Raycast(mouseRay, out hit, 1000f, floor))
                {
                    Bullet bullet = objPooler.SpawnFromPool("Bullet", transform.position, Quaternion.identity).GetComponent<Bullet>();
                    float currentAccuracy = currentWand.precision;

                    // Spread is ±(1 - precision) on each axis; for example, precision 0.9 gives
                    // ±0.1.
                    float x = Random.Range(-(1 - currentAccuracy), 1 - currentAccuracy);
                    float z = Random.Range(-(1 - currentAccuracy), 1 - currentAccuracy);

                    // Raised by 1 because the bullet's arc ends at destination.y - 1.
                    bullet.destination = hit.point + new Vector3(0, 1, 0) + new Vector3(x, 0, z);
                    bullet.damage = (currentWand.baseDamage * currentWand.damageRuneMultiplier + currentWand.equippedSpell.damage) * damageMultiplier;
                    bullet.speed = currentWand.equippedSpell.speed * currentWand.speedRuneMultiplier;
                    // Must come after destination is set, because it measures the distance to it.
                    bullet.CalcDistance();
                    bullet.element = currentWand.equippedSpell.element;

                    bullet.areaSize = currentWand.powerRuneMultiplier;
                }
                // Reset even when the ray misses the floor, so a missed click still costs a
                // reload.
                reloadTimer = 0;
            }
        }
        else
        {
            reloadTimer += Time.deltaTime * reloadTimerMultiplier * currentWand.quickFiringRuneMultiplier;
        }
    }
}
