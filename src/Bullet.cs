/*
 * Moves a pooled projectile toward a preset destination along a flattened arc, then on any
 * collision spawns an elemental ground area, damages characters in a small sphere and deactivates
 * itself. A spawner fills destination, speed, damage, areaSize and element, then calls
 * CalcDistance. OnEnable delays the element's visual setup so those assignments land first. Update
 * steers by velocity but overwrites the height every frame from the share of horizontal distance
 * still left.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField] private float splashRadius = 0.5f;
    /// <summary>
    /// Horizontal (XZ) distance from the launch point to the destination, fixed by CalcDistance and
    /// used by Update as the denominator of the progress ratio.
    /// </summary>
    float totalDistance;

    [SerializeField] private LayerMask floorLayerMask;
    [SerializeField] private LayerMask playerLayerMask;

    public Vector3 destination;
    public float speed = 10;
    public float damage = 10;
    public float areaSize = 1;
    private Rigidbody rb;

    public Element element;

    [SerializeField] private GameObject hitParticle;

    [Header("Projectile")]
    [SerializeField] private Material fireMaterial;
    [SerializeField] private Material waterMaterial;
    [SerializeField] private Material electricMaterial;

    [Header("Trail")]
    [SerializeField] private Material fireTrailMaterial;
    [SerializeField] private Material waterTrailMaterial;
    [SerializeField] private Material electricTrailMaterial;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void ChangeProperties()
    {
        // With no element the bullet keeps the prefab's look, and an element name other than the
        // three cases also changes nothing.
        if (element != null)
        {
            // Relies on child order: child 1 holds the projectile Renderer, child 2 the Light and
            // child 3 the TrailRenderer.
            Renderer rend = transform.GetChild(1).GetComponent<Renderer>();
            Light light = transform.GetChild(2).GetComponent<Light>();
            TrailRenderer trRend = transform.GetChild(3).GetComponent<TrailRenderer>();

            switch (element.elementName)
            {
                case "Fire":
                    light.colorTemperature = 1893;
                    light.intensity = 1.5f;
                    rend.material = fireMaterial;
                    trRend.material = fireTrailMaterial;
                    break;
                case "Water":
                    light.colorTemperature = 15172;
                    light.intensity = 0.25f;
                    rend.material = waterMaterial;
                    trRend.material = waterTrailMaterial;
                    break;
                case "Electricity":
                    light.colorTemperature = 4254;
                    light.intensity = 1f;
                    rend.material = electricMaterial;
                    trRend.material = electricTrailMaterial;
                    break;
                default:
                    break;
            }
        }
    }

    private void OnEnable()
    {
        // SpawnFromPool activates the object before the spawner assigns element, so reading it
        // here at once would see the element left over from the object's previous shot; the short
        // delay lets the new value arrive first.
        Invoke("ChangeProperties", 0.01f);
    }

    private void Update()
    {
        rb.velocity = Vector3.Normalize(destination - rb.transform.position) * speed;

        // Only the remaining horizontal distance is measured, so the arc height does not affect
        // progress.
        float currentDistance = Mathf.Sqrt(Mathf.Pow((destination.x - rb.transform.position.x), 2) + Mathf.Pow((rb.transform.position.z - destination.z), 2));
        float changedDistance = currentDistance / totalDistance;

        // t = (1 - ratio)^5 keeps the bullet near height 1.8 most of the way and drops it late: at
        // launch the ratio is 1 and y is 1.8, at halfway t is only 0.03125, and near the target t
        // approaches 1, so y reaches destination.y - 1, the floor hit height that the spawner
        // raised by one.
        float newY = Mathf.Lerp(1.8f, (destination.y - 1f), Mathf.Pow(changedDistance * -1 + 1, 5));
        rb.transform.position = new Vector3(rb.transform.position.x, newY, rb.transform.position.z);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (element != null)
        {
            // The area is placed just above the floor height under the bullet with up to 0.05 of
            // random extra height, and its scale is then multiplied uniformly by areaSize.
            GameObject elArea = Instantiate(element.elementalArea, new Vector3(rb.position.x, destination.y - 0.95f + Random.Range(0, 0.05f), rb.position.z), Quaternion.identity);
            elArea.transform.localScale = new Vector3(elArea.transform.localScale.x * areaSize, elArea.transform.localScale.y * areaSize, elArea.transform.localScale.z * areaSize);
            elArea.GetComponent<ElementalArea>().statusEffect = element.statusEffect;
        }

        // Only colliders on playerLayerMask within splashRadius are hit, and each Character among
        // them is handled once per collider found.
        Collider[] cols = Physics.OverlapSphere(rb.transform.position, splashRadius, playerLayerMask);
        foreach (Collider col in cols)
        {
            if (col.GetComponent<Character>() is Character hit)
            {
                hit.TakeDamage(damage);
                hit.Flash();
                // The hit sound plays for every hit character except the one named Player.
                if(hit.name != "Player")
                {
                    SoundManager.Instance.PlaySFX("Hit", 0.75f, true);
                }

                if (element != null)
                {
                    hit.ApplyStatusEffect(element.statusEffect);
                }
            }
        }

        Instantiate(hitParticle, transform.position, Quaternion.Euler(-90, 0, 0));
        // Deactivating rather than destroying leaves the object in the pool queue for reuse.
        gameObject.SetActive(false);
    }

    public void CalcDistance()
    {
        // Must run after destination and the spawn position are set, because Update divides by
        // this value.
        totalDistance = Mathf.Pow((destination.x - rb.transform.position.x), 2) + Mathf.Pow((rb.transform.position.z - destination.z), 2);
        totalDistance = Mathf.Sqrt(totalDistance);
        SoundManager.Instance.PlayPositionSFX("Projectile", 0.25f, true, transform.position);
    }
}
