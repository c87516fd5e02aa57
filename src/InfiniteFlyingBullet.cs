/*
 * Straight-flying boss projectile that keeps a constant velocity along the direction given to Init
 * until it hits something. It then deals splash damage, with flash, sound and status effect, to
 * Characters on the player layers. Init must be called after spawning. Until then the direction is
 * the zero vector, or on a reused object the previous direction.
 */
using UnityEngine;

public class InfiniteFlyingBullet : MonoBehaviour
{

    [SerializeField]
    private LayerMask floorLayerMask;

    [SerializeField]
    private LayerMask playerLayerMask;

    [SerializeField]
    private float splashRadius = 0.5f;

    public float speed = 10;
    public float damage = 10;

    private Vector3 _direction;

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

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        // Runs once per instance, so a pooled bullet keeps whatever speed its last spawner
        // assigned.
        speed = 10;
    }

    private void ChangeProperties()
    {
        if (element != null)
        {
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
        // Deferred so that the element assigned after spawning is in place when material and light
        // are chosen.
        Invoke("ChangeProperties", 0.01f);
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame, so speed and direction stay fixed whatever the physics does
        // between frames.
        rb.velocity = _direction * speed;
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Damage comes from the overlap sphere around the impact point, not from the collided
        // object, so a bullet that strikes a wall beside the player still hurts.
        Collider[] hitColliders = Physics.OverlapSphere(rb.transform.position, splashRadius, playerLayerMask);

        Debug.Log("a collision took place");

        foreach (var hitCollider in hitColliders)
        { 
            Character hitEnemy;
            if (hitEnemy = hitCollider.GetComponent<Character>())
            {
                hitEnemy.TakeDamage(damage);
                Debug.Log("the projectile dealt " + damage + " damage");
                hitEnemy.Flash();
                // Compares the GameObject name, so the hit sound is skipped only for the object
                // named Player.
                if (hitEnemy.name != "Player")
                    SoundManager.Instance.PlaySFX("Hit", .75f, true);
                if (element != null)
                {
                    hitEnemy.ApplyStatusEffect(element.statusEffect);
                }
            }
        }
        Instantiate(hitParticle, transform.position, Quaternion.Euler(-90, 0, 0));
        gameObject.SetActive(false);
    }

    public void Init(Vector3 direction) 
    {
        _direction = direction.normalized;
        SoundManager.Instance.PlayPositionSFX("Projectile", 0.25f, true, transform.position);
    }
}
