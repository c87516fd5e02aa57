/*
 * Arcing boss projectile. Each frame it steers toward destination and replaces its height with a
 * curve. On impact it leaves an elemental pool, deals splash damage and hides the target marker it
 * spawned. CalcDistance must be called after destination is set, because it records the starting
 * horizontal distance the arc uses and places the marker.
 */
using UnityEngine;

public class HighBossBullet : MonoBehaviour
{
    private float dist;

    [SerializeField]
    private LayerMask floorLayerMask;

    [SerializeField]
    private LayerMask playerLayerMask;

    [SerializeField]
    private float splashRadius = 0.5f;

    public float speed = 10;
    public float damage = 10;

    public Vector3 destination;

    private Rigidbody rb;

    public Element element;
    [SerializeField]
    private GameObject hitParticle;

    [Header("Projectile")]
    [SerializeField]
    private Material fireMaterial;
    [SerializeField]
    private Material waterMaterial;

    [Header("Trail")]
    [SerializeField]
    private Material fireTrailMaterial;
    [SerializeField]
    private Material waterTrailMaterial;

    private GameObject _targetGameObject;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        speed = 10;
    }

    private void ChangeProperties()
    {
        if (element != null)
        {
            // Children 1, 2 and 3 must hold the projectile renderer, light and trail. Element
            // names other than Fire and Water leave them unchanged.
            Renderer projectileRenderer = transform.GetChild(1).GetComponent<Renderer>();
            Light projectileLight = transform.GetChild(2).GetComponent<Light>();
            TrailRenderer projectileTrail = transform.GetChild(3).GetComponent<TrailRenderer>();
            switch (element.elementName)
            {
                case "Fire":
                    projectileLight.colorTemperature = 1893;
                    projectileLight.intensity = 1.5f;
                    projectileRenderer.material = fireMaterial;
                    projectileTrail.material = fireTrailMaterial;
                    break;
                case "Water":
                    projectileLight.colorTemperature = 15172;
                    projectileLight.intensity = 0.25f;
                    projectileRenderer.material = waterMaterial;
                    projectileTrail.material = waterTrailMaterial;
                    break;
            }
        }
    }

    void OnEnable()
    {
        // The short delay lets callers assign element after spawning, before the visuals read it.
        Invoke("ChangeProperties", 0.01f);
    }

    // Update is called once per frame
    void Update()
    {
        rb.velocity = Vector3.Normalize(destination - rb.transform.position) * speed;

        // Remaining horizontal distance over the starting one: 1 at launch, 0 at the target.
        float progress = Mathf.Sqrt((Mathf.Pow(destination.x - rb.transform.position.x, 2) + Mathf.Pow(rb.transform.position.z - destination.z, 2))) / dist;

        // The second term is a parabola that adds 5 units at progress 0.5 and nothing at 0 or 1.
        // It sits on a base height between 1.8 and destination.y - 1.8.
        float yOffset = Mathf.Lerp(1.8f, destination.y - 1.8f, Mathf.Pow(progress * (-1) + 1, 5)) + (Mathf.Pow((progress - 0.5f) * 2, 2) * (-1) + 1) * 5f;
        rb.transform.position = new Vector3(rb.transform.position.x, yOffset, rb.transform.position.z);

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (element != null)
        {
            GameObject elementPool = Instantiate(element.elementalArea);
            elementPool.transform.position = rb.transform.position;
            // The pool sits about 1.75 below destination.y, with up to 0.05 of random height so
            // that overlapping pools differ slightly.
            elementPool.transform.position = new Vector3(elementPool.transform.position.x, destination.y - 0.95f + Random.Range(0f, 0.05f) - 0.8f, elementPool.transform.position.z);
            elementPool.GetComponent<ElementalArea>().statusEffect = element.statusEffect;
        }

        // Every Character on the player layers within splashRadius takes damage and the element's
        // status effect, subject to its immunities.
        Collider[] hitColliders = Physics.OverlapSphere(rb.transform.position, splashRadius, playerLayerMask);
        foreach (var hitCollider in hitColliders)
        {
            Character hitEnemy;
            if (hitEnemy = hitCollider.GetComponent<Character>())
            {
                hitEnemy.TakeDamage(damage);
                if (element != null)
                {
                    hitEnemy.ApplyStatusEffect(element.statusEffect);
                }
            }
        }
        Instantiate(hitParticle, transform.position, Quaternion.Euler(-90, 0, 0));
        _targetGameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void CalcDistance()
    {
        dist = Mathf.Pow(destination.x - rb.transform.position.x, 2) + Mathf.Pow(rb.transform.position.z - destination.z, 2);
        dist = Mathf.Sqrt(dist);
        SoundManager.Instance.PlayPositionSFX("Projectile", 0.25f, true, transform.position);
        // Marker placed just under the destination; OnCollisionEnter hides it again.
        _targetGameObject = PoolerEnemy.Instance.SpawnFromPool("Boss_High_Bullet_Target", destination + new Vector3(0, Random.Range(0f, 0.05f) - 1.5f, 0), Quaternion.identity);
    }

}
