/*
 * Supplies the base class for enemy states and the shared enemy that runs them. Enemy asks its
 * subclass for a first state, calls UpdateLogic each Update and UpdatePhysics each LateUpdate, and
 * swaps states through ChangeState. Init prepares a pooled enemy for reuse and counts it toward
 * the enemies left in the room. OnDeath reverses that count, may drop an item and asks progression
 * whether the room is beaten.
 */
using UnityEngine;

/// <summary>
/// Plain state object that keeps a reference to the enemy it drives; every hook is empty unless a
/// subclass overrides it.
/// </summary>
public class BaseEnemyState
{
    public string name;

    protected Enemy stateMachine;

    public BaseEnemyState(string name, Enemy stateMachine)
    {
        this.name = name;
        this.stateMachine = stateMachine;
    }

    public virtual void Enter() { }
    public virtual void UpdateLogic() { }
    public virtual void UpdatePhysics() { }
    public virtual void Exit() { }
}

public class Enemy : Character
{
    private BaseEnemyState currentState;

    [HideInInspector] public Rigidbody rb;
    [HideInInspector] public Transform playerTransform;

    //Default states
    [HideInInspector] public BaseEnemyState patrolState;
    [HideInInspector] public BaseEnemyState circleState;
    [HideInInspector] public BaseEnemyState attackState;

    public Animator anim;

    public LayerMask playerRaycastLayerMask;
    [Header("Personal Parameters")][Tooltip("How far can the player be for the enemy to see him")] public float visionRange;

    [Header("Attack Parameters")][Tooltip("The minimum time (in seconds) between attacks")] public float minAttackDelay;
    [Tooltip("The maximum time (in seconds) between attacks")] public float maxAttackDelay;
    [Tooltip("Added to spell damage in ranged enemies")] public float attackDamage;

    [SerializeField] private float itemSpawnChance;
    Sprite baseSprite;
    public override void Start()
    {
        base.Start();

        // The sprite is cached so OnDeath can restore it before the object goes back for reuse.
        baseSprite = spriteRenderer.sprite;

        rb = GetComponent<Rigidbody>();
        // Requires an object named Player in the scene.
        playerTransform = GameObject.Find("Player").GetComponent<Transform>();

        currentState = GetInitialState();

        if (currentState != null)
            currentState.Enter();

        healthBar.gameObject.SetActive(false);

        // The enemy starts flat and stretches back to its original height over 0.75 seconds.
        float scale = transform.localScale.y;
        transform.localScale = new Vector3(transform.localScale.x, 0, transform.localScale.z);
        LeanTween.scaleY(gameObject, scale, .75f).setEaseOutQuint();
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Resets health, status effects and bar visibility that a pooled object would otherwise keep
    /// from its last life.
    /// </summary>
    public virtual void Init()
    {
        ProgressionEventSystem.Instance.enemiesLeft++;
        _hp = baseHP;
        statusEffects.Clear();
        healthBar.gameObject.SetActive(false);
    }

    public override void Update()
    {
        base.Update();

        if (currentState != null)
            currentState.UpdateLogic();
    }

    private void LateUpdate()
    {
        if (currentState != null)
            currentState.UpdatePhysics();
    }

    public void ChangeState(BaseEnemyState newState)
    {
        // Exit of the old state always runs before Enter of the new one.
        currentState.Exit();

        currentState = newState;
        currentState.Enter();
    }

    protected virtual BaseEnemyState GetInitialState()
    {
        return null;
    }

    protected override void OnDeath()
    {
        spriteRenderer.sprite = baseSprite;
        ProgressionEventSystem.Instance.enemiesLeft--;
        // Float Random.Range includes both ends; an itemSpawnChance of 0.25 gives roughly a
        // one-in-four drop chance.
        if (Random.Range(0f, 1f) < itemSpawnChance)
        {
            // Integer range 5 to 9, cast straight to an item type value.
            int type = Random.Range(5, 10);
            PrefabsItem.SpawnItem(transform.position, new Item(){ itemType = (Item.TypeItem)type, amount = 1});
        }
        ProgressionEventSystem.Instance.TryBeatRoom();
        base.OnDeath();
    }

}
