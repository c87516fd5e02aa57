/*
 * Drives the player character: it owns the idle and moving states and the equipment, and it
 * applies item and rune bonuses to the character and to the wand manager. Awake builds the states
 * and an Equipment given four handlers, so equipment changes route back into giveAbility,
 * takeAbility or takeAbilityRune. Each frame Update processes status effects, eases the speed
 * modifier, recomputes the health-dependent charm and ring multipliers, manages the intro video,
 * runs the current state and toggles the pause panel and inventory, either of which freezes time.
 * It also handles pickups, healing on enemy kills and the outcome of death.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class MovementSM : StateMachine
{
    [HideInInspector] public Idle idleState;
    [HideInInspector] public Moving movingState;

    public Rigidbody rb;
    public Animator anim;

    [Header("Bullet")]
    [SerializeField] SpawnerBullet spawnerBullet;

    [Header("Wand")]
    [SerializeField] private WandManager wandManager;

    [Header("UI")]
    [SerializeField] private Canvas lose;
    [SerializeField] private GameObject inventory;
    [SerializeField] private GameObject panel;

    /// <summary>
    /// A single equipment instance shared with the equipment UI, the inventory slot, the rune slot
    /// and the save object.
    /// </summary>
    private Equipment equipment;

    [Header("Equipment and ability")]
    [SerializeField] private UIEquipment uiEquipment;
    [SerializeField] private InventorySlot inventorySlot;
    [SerializeField] private RuneSlot runeItem;
    private SaveEquipment saveEquipment;

    /// <summary>
    /// Extra heal percentage summed from charms, books, rings and health runes; Heal adds it to
    /// baseHeal.
    /// </summary>
    private float healModifier;
    [SerializeField] private int baseHeal;

    [Header("Shop")]
    [SerializeField] private Cash cash;

    [Header("Dialogue")]
    [SerializeField] private DialogueTrigger dialogueTriggerOne;
    [SerializeField] private DialogueTrigger dialogueTriggerTwo;

    /// <summary>
    /// Set on the first death in the build-index-3 scene, so the dialogue there fires only once.
    /// </summary>
    private bool finish = false;

    [SerializeField] private VideoPlayer VideoClip;
    [SerializeField] private Canvas video;
    [SerializeField] GameObject coins;

    /// <summary>
    /// True while the intro video plays; Update watches it turn from playing to stopped to detect
    /// the end of playback.
    /// </summary>
    private bool isPlayed;

    private AudioSource audioSource;

    private float currentVolumeMusic;

    private void Awake()
    {
        saveEquipment = SaveEquipment.Instance;
        // Each enemy beaten, as reported by the progression system, heals the player.
        ProgressionEventSystem.Instance.onBeatEnemy += Heal;

        // The states must exist before the base Start asks GetInitialState for idleState, and
        // Awake runs before Start.
        idleState = new Idle(this);
        movingState = new Moving(this);

        // Equipment is given the four handlers defined below, which are the path from equipment
        // changes back into the stat changes of giveAbility, takeAbility and takeAbilityRune.
        equipment = new Equipment(UseItem, AbilityItem, unEquipItem, unEquipRune);

        uiEquipment.SetEquipment(equipment);
        inventorySlot.SetEquipment(equipment);
        runeItem.SetEquipment(equipment);

        if (saveEquipment != null)
        {
            saveEquipment.SetEquipment(equipment, runeItem, inventorySlot, uiEquipment, cash);
        }

        // Multipliers start neutral, and ProcessAbilities resets and recomputes them every frame.
        spawnerBullet.reloadTimerMultiplier = 1f;
        spawnerBullet.damageMultiplier = 1;

        isPlayed = false;

        // Requires a scene object named MusicTheme with an AudioSource; the video and death
        // handling pause and resume it.
        audioSource = GameObject.Find("MusicTheme").GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Carpet")
        {
            // A static flag shared by all PrefabsItem instances; it is true while the player
            // stands on a Carpet trigger and is cleared in OnTriggerExit.
            PrefabsItem.isCarpet = true;
            Debug.Log("Carpet");
        }

        PrefabsItem prefabsItem = other.GetComponent<PrefabsItem>();

        if (prefabsItem != null)
        {
            // An item is taken only if the cash covers its price, otherwise it stays in the world;
            // free items such as chest drops are priced 0 and pass whenever the cash value is not
            // negative.
            if (cash.GetCurrentCashValue() >= prefabsItem.GetItem().GetPrice())
            {
                equipment.AddItem(prefabsItem.GetItem());
                cash.RemoveCoins(prefabsItem.GetItem().GetPrice());

                prefabsItem.DestroySelf();
            }
        }

        if (other.gameObject.tag == "Cash")
        {
            cash.AddCoins();
            Destroy(other.gameObject);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Carpet")
        {
            PrefabsItem.isCarpet = false;
        }
    }

    private void UseItem(Item item)
    {
        // Equipment pieces go through WearItem and runes through WearRune, then both hide the
        // tooltip and apply the item's bonus; other types are ignored.
        switch (item.itemType)
        {
            case Item.TypeItem.Cross:
            case Item.TypeItem.Cross2:
            case Item.TypeItem.ShoeWizard:
            case Item.TypeItem.ShoeArchmage:
            case Item.TypeItem.CharmWizard:
            case Item.TypeItem.CharmArchmage:
            case Item.TypeItem.BookWizard:
            case Item.TypeItem.BookArchmage:
            case Item.TypeItem.RingWizard:
            case Item.TypeItem.RingArchmage:
                equipment.WearItem(item, equipment);
                StatsItem.HideToolTipStatic();
                giveAbility(item);
                break;
            case Item.TypeItem.RuneSpeed:
            case Item.TypeItem.RuneSpeed2:
            case Item.TypeItem.RuneQuickFiring:
            case Item.TypeItem.RuneQuickFiring2:
            case Item.TypeItem.RunePower:
            case Item.TypeItem.RunePower2:
            case Item.TypeItem.RunePrecision:
            case Item.TypeItem.RunePrecision2:
            case Item.TypeItem.RuneStrength:
            case Item.TypeItem.RuneStrength2:
            case Item.TypeItem.RuneHealth:
            case Item.TypeItem.RuneHealth2:
                equipment.WearRune(item, equipment);
                StatsItem.HideToolTipStatic();
                giveAbility(item);
                break;
            default:
                break;
        }
    }

    private void AbilityItem(Item item)
    {
        // Applies only the bonus, with no Wear call, and accepts every equipment and rune type.
        switch (item.itemType)
        {
            case Item.TypeItem.Cross:
            case Item.TypeItem.Cross2:
            case Item.TypeItem.ShoeWizard:
            case Item.TypeItem.ShoeArchmage:
            case Item.TypeItem.CharmWizard:
            case Item.TypeItem.CharmArchmage:
            case Item.TypeItem.BookWizard:
            case Item.TypeItem.BookArchmage:
            case Item.TypeItem.RingWizard:
            case Item.TypeItem.RingArchmage:
            case Item.TypeItem.RuneSpeed:
            case Item.TypeItem.RuneSpeed2:
            case Item.TypeItem.RuneQuickFiring:
            case Item.TypeItem.RuneQuickFiring2:
            case Item.TypeItem.RunePower:
            case Item.TypeItem.RunePower2:
            case Item.TypeItem.RunePrecision:
            case Item.TypeItem.RunePrecision2:
            case Item.TypeItem.RuneStrength:
            case Item.TypeItem.RuneStrength2:
            case Item.TypeItem.RuneHealth:
            case Item.TypeItem.RuneHealth2:
                giveAbility(item);
                break;
            default:
                break;
        }
    }

    private void unEquipItem(Item item)
    {
        // Only equipment pieces are handled here; runes are removed through unEquipRune, which
        // also receives the wand id.
        switch (item.itemType)
        {
            case Item.TypeItem.Cross:
            case Item.TypeItem.Cross2:
            case Item.TypeItem.ShoeWizard:
            case Item.TypeItem.ShoeArchmage:
            case Item.TypeItem.CharmWizard:
            case Item.TypeItem.CharmArchmage:
            case Item.TypeItem.BookWizard:
            case Item.TypeItem.BookArchmage:
            case Item.TypeItem.RingWizard:
            case Item.TypeItem.RingArchmage:
                takeAbility(item);
                break;
            default:
                break;
        }
    }

    private void unEquipRune(Item item, int idWand)
    {
        switch (item.itemType)
        {
            case Item.TypeItem.RuneSpeed:
            case Item.TypeItem.RuneSpeed2:
            case Item.TypeItem.RuneQuickFiring:
            case Item.TypeItem.RuneQuickFiring2:
            case Item.TypeItem.RunePower:
            case Item.TypeItem.RunePower2:
            case Item.TypeItem.RunePrecision:
            case Item.TypeItem.RunePrecision2:
            case Item.TypeItem.RuneStrength:
            case Item.TypeItem.RuneStrength2:
            case Item.TypeItem.RuneHealth:
            case Item.TypeItem.RuneHealth2:
                takeAbilityRune(item, idWand);
                break;
            default:
                break;
        }
    }

    public override void Update()
    {
        ProcessStatusEffects();
        // Eases speedModifier halfway back to 1 each frame, so 0.5 becomes 0.75 and then 0.875.
        speedModifier = Mathf.Lerp(speedModifier, 1, 0.5f);
        // Recomputed from scratch every frame because the charm and ring bonuses depend on current
        // health.
        ProcessAbilities();

        // End of playback: once a video that was playing stops, hide it, show the coins, resume
        // the music and unfreeze time.
        if (video != null && VideoClip != null && !VideoClip.isPlaying & isPlayed)
        {
            video.gameObject.SetActive(false);
            VideoClip.gameObject.SetActive(false);
            isPlayed = false;
            coins.SetActive(true);

            audioSource.Play();

            Time.timeScale = 1;
        }
        // Start of playback: mark the video as played and hide the coins.
        if (video != null && VideoClip != null && VideoClip.isPlaying && isPlayed == false)
        {
            isPlayed = true;
            coins.SetActive(false);
        }

        // Runs the current state's logic, which reads input and may switch between idle and
        // moving.
        base.Update();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            panel.SetActive(!panel.activeSelf);
            // Time stays frozen while either the pause panel or the inventory is open, and only
            // closing both resumes it; Escape takes priority over Tab in the same frame.
            if (panel.activeSelf || inventory.activeSelf)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }
        else if (Input.GetKeyDown(KeyCode.Tab))
        {
            inventory.SetActive(!inventory.activeSelf);
            if (panel.activeSelf || inventory.activeSelf)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }
    }

    protected override BaseState GetInitialState()
    {
        return idleState;
    }

    public void FootStep()
    {
        // Picks the footstep sound by scene name, and any scene other than the two named uses the
        // tower sound.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Tower Level":
                SoundManager.Instance.PlayPositionSFX("Footstep Tower", 1f, true, transform.position);
                break;
            case "Forest Level":
                SoundManager.Instance.PlayPositionSFX("Footstep Forest", 1f, true, transform.position);
                break;
            default:
                SoundManager.Instance.PlayPositionSFX("Footstep Tower", 1f, true, transform.position);
                break;
        }
    }

    protected override void OnDeath()
    {
        // In the build-index-3 scene the first death while time runs triggers the second dialogue
        // instead of the lose screen. Later deaths there, and deaths elsewhere, pause the music,
        // show the lose canvas and freeze time. Nothing happens while time is already frozen, so
        // repeated calls after the lose screen do nothing.
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByBuildIndex(3) && Time.timeScale > 0.01f && !finish)
        {
            finish = true;
            dialogueTriggerTwo.TriggerDialogue();
        }
        else if (Time.timeScale > 0.01f)
        {
            audioSource.Pause();
            lose.gameObject.SetActive(true);
            Time.timeScale = 0;
        }
    }

    private void Heal()
    {
        // Takes (baseHeal + healModifier) percent of baseHP, passes the amount negated to
        // TakeDamage, then caps _hp at baseHP; with baseHeal 10, healModifier 5 and baseHP 200 the
        // amount is 30.
        TakeDamage(-((baseHeal + healModifier) * baseHP / 100));
        if (_hp > baseHP)
        {
            _hp = baseHP;
        }
    }

    private void giveAbility(Item item)
    {
        // Crosses change max HP and the health bar's max, and shoes change base speed; runes scale
        // the active wand through the wand manager. Charms, books, rings and every other type,
        // including health runes, add to healModifier.
        switch (item.itemType)
        {
            case Item.TypeItem.Cross:
            case Item.TypeItem.Cross2:
                baseHP += item.GetModifier();
                healthBar.slider.maxValue += item.GetModifier();
                break;
            case Item.TypeItem.ShoeWizard:
            case Item.TypeItem.ShoeArchmage:
                baseSpeed += item.GetModifier();
                break;
            case Item.TypeItem.RuneSpeed:
            case Item.TypeItem.RuneSpeed2:
                wandManager.SpeedRuneMultiplier(Equipment.activeWand, item.GetModifier());
                break;
            case Item.TypeItem.RuneQuickFiring:
            case Item.TypeItem.RuneQuickFiring2:
                wandManager.QuickFiringRuneMultiplier(Equipment.activeWand, item.GetModifier());
                break;
            case Item.TypeItem.RunePower:
            case Item.TypeItem.RunePower2:
                wandManager.PowerRuneMultiplier(Equipment.activeWand, item.GetModifier());
                break;
            case Item.TypeItem.RunePrecision:
            case Item.TypeItem.RunePrecision2:
                wandManager.PrecisionRuneChance(Equipment.activeWand, item.GetModifier());
                break;
            case Item.TypeItem.RuneStrength:
            case Item.TypeItem.RuneStrength2:
                wandManager.DamageRuneMultiplier(Equipment.activeWand, item.GetModifier());
                break;
            case Item.TypeItem.CharmWizard:
            case Item.TypeItem.CharmArchmage:
            case Item.TypeItem.BookWizard:
            case Item.TypeItem.BookArchmage:
            case Item.TypeItem.RingWizard:
            case Item.TypeItem.RingArchmage:
            default:
                healModifier += item.GetModifier();
                break;
        }
    }

    /// <summary>
    /// Multipliers are reset to 1 on each call and then multiplied by every equipped charm and
    /// ring, so several of them compound.
    /// </summary>
    private void ProcessAbilities()
    {
        spawnerBullet.reloadTimerMultiplier = 1f;
        spawnerBullet.damageMultiplier = 1;

        foreach (Item item in equipment.GetItemEquip())
        {
            switch (item.itemType)
            {
                case Item.TypeItem.CharmWizard:
                case Item.TypeItem.CharmArchmage:
                    // With health ratio r = _hp / baseHP this multiplies by (2 - r) times the
                    // modifier: at half health with modifier 1 the reload timer runs 1.5 times as
                    // fast, and at full health 1 times.
                    spawnerBullet.reloadTimerMultiplier *= (1 + (1 - _hp / baseHP)) * item.GetModifier();
                    break;
                case Item.TypeItem.RingWizard:
                case Item.TypeItem.RingArchmage:
                    // Scales damage by (0.5 + r) times the modifier, favouring high health:
                    // modifier 1 gives 1.5 at full health and 1 at half.
                    spawnerBullet.damageMultiplier *= (0.5f + _hp / baseHP) * item.GetModifier();
                    break;
                default:
                    break;
            }
        }
    }

    private void takeAbility(Item item)
    {
        // Reverses giveAbility for equipment pieces only; a rune passed here changes nothing.
        switch (item.itemType)
        {
            case Item.TypeItem.Cross:
            case Item.TypeItem.Cross2:
                baseHP -= item.GetModifier();
                healthBar.slider.maxValue -= item.GetModifier();
                break;
            case Item.TypeItem.ShoeWizard:
            case Item.TypeItem.ShoeArchmage:
                baseSpeed -= item.GetModifier();
                break;
            case Item.TypeItem.CharmWizard:
            case Item.TypeItem.CharmArchmage:
            case Item.TypeItem.BookWizard:
            case Item.TypeItem.BookArchmage:
            case Item.TypeItem.RingWizard:
            case Item.TypeItem.RingArchmage:
                healModifier -= item.GetModifier();
                break;
            default:
                break;
        }
    }

    private void takeAbilityRune(Item rune, int idWand)
    {
        // Mirrors giveAbility for a rune taken off wand idWand: multiplier runes pass the
        // reciprocal of their modifier, precision passes it negated, and health runes subtract
        // from healModifier. Unlike giveAbility, which targets Equipment.activeWand, this uses the
        // given wand id.
        switch (rune.itemType)
        {
            case Item.TypeItem.RuneSpeed:
            case Item.TypeItem.RuneSpeed2:
                wandManager.SpeedRuneMultiplier(idWand, 1 / rune.GetModifier());
                break;
            case Item.TypeItem.RuneQuickFiring:
            case Item.TypeItem.RuneQuickFiring2:
                wandManager.QuickFiringRuneMultiplier(idWand, 1 / rune.GetModifier());
                break;
            case Item.TypeItem.RunePower:
            case Item.TypeItem.RunePower2:
                wandManager.PowerRuneMultiplier(idWand, 1 / rune.GetModifier());
                break;
            case Item.TypeItem.RunePrecision:
            case Item.TypeItem.RunePrecision2:
                wandManager.PrecisionRuneChance(idWand, -rune.GetModifier());
                break;
            case Item.TypeItem.RuneStrength:
            case Item.TypeItem.RuneStrength2:
                wandManager.DamageRuneMultiplier(idWand, 1 / rune.GetModifier());
                break;
            case Item.TypeItem.RuneHealth:
            case Item.TypeItem.RuneHealth2:
                healModifier -= rune.GetModifier();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Unity calls this after a scene loads, passing its build index: index 3 starts the first
    /// dialogue, while index 1 freezes time, pauses the music and plays the intro video, whose end
    /// Update detects.
    /// </summary>
    public void OnLevelWasLoaded(int level)
    {
        if (level == 3)
        {
            dialogueTriggerOne.TriggerDialogue();
        }

        if (level == 1)
        {
            video.gameObject.SetActive(true);
            VideoClip.gameObject.SetActive(true);
            Time.timeScale = 0;
            audioSource.Pause();
            VideoClip.Play();
        }
    }
}
