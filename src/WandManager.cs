/*
 * Tracks up to three wands, highlights the active slot icon and hands the active wand to the
 * player's SpawnerBullet. The mouse wheel steps through the slots, wrapping around and skipping
 * empty ones, and keys 1 to 3 jump straight to a slot. The rune methods scale stats on a wand
 * picked by a 1-based id. wandSlots and wands are parallel arrays by index.
 */
using UnityEngine;
using UnityEngine.UI;
public class WandManager : MonoBehaviour
{
    private SpawnerBullet spawnerBullet;
    [SerializeField] private Image[] wandSlots;
    public Wand[] wands;
    int currentWand = 0; //0 is primary wand
    void Awake()
    {
        spawnerBullet = GameObject.Find("Player").GetComponentInChildren<SpawnerBullet>();
        wandSlots[currentWand].color = new Color(0.5f, 0.5f, 0.5f, wandSlots[currentWand].color.a);// Grey highlight
        spawnerBullet.currentWand = wands[currentWand]; // transmite a currentwand
        Debug.Log(wands[currentWand].name);
        // Resets rune stats on every wand that is present: multipliers go to 1 and precision to
        // 0.25.
        foreach (Wand wand in wands)// initialising the wand rune variable
        {
            if (wand != null)
            {
                wand.damageRuneMultiplier = 1;
                wand.speedRuneMultiplier = 1;
                wand.quickFiringRuneMultiplier = 1;
                wand.precision = 0.25f;
                wand.powerRuneMultiplier = 1;
            }
        }
        UpdateWands();
    }

    void UpdateWands()
    {
        foreach (Image slotImage in wandSlots)
            slotImage.color = new Color(0.5f, 0.5f, 0.5f, slotImage.color.a);
        // Scrolling up lowers the index, and the value wraps around. From slot 0, a scroll of +1
        // gives -1, which the modulo keeps at -1 and the next line turns into 2. A scroll of -1
        // from slot 2 gives 3, which becomes 0.
        currentWand -= (int) Input.mouseScrollDelta.y;
        currentWand %= 3;
        currentWand = currentWand < 0 ? 2 : currentWand;
        // Empty slots are skipped one step at a time in the scroll's direction until a wand is
        // found.
        while (wands[currentWand] == null)
        {
            currentWand -= (int) (Input.mouseScrollDelta.y / Mathf.Abs(Input.mouseScrollDelta.y));
            currentWand %= 3;
            currentWand = currentWand < 0 ? 2 : currentWand;
        }

        wandSlots[currentWand].color = new Color(1f, 1f, 1f, wandSlots[currentWand].color.a);
        spawnerBullet.currentWand = wands[currentWand];
    }
    /// <summary>
    /// The rune methods take a 1-based id, so id 1 changes wands[0]. Multipliers compound, so two
    /// 1.5 runes give 2.25, while precision adds.
    /// </summary>
    public void DamageRuneMultiplier(int id, float modifier)
    {
        id -= 1;
        wands[id].damageRuneMultiplier *= modifier;
    }

    public void SpeedRuneMultiplier(int id, float modifier)
    {
        id -= 1;
        wands[id].speedRuneMultiplier *= modifier;
    }

    public void QuickFiringRuneMultiplier(int id, float modifier)
    {
        id -= 1;
        wands[id].quickFiringRuneMultiplier *= modifier;
    }

    public void PrecisionRuneChance(int id, float modifier)
    {
        id -= 1;
        wands[id].precision += modifier;
    }

    public void PowerRuneMultiplier(int id, float modifier)
    {
        id -= 1;
        wands[id].powerRuneMultiplier *= modifier;
    }

    void UpdateWandsKeyboard(int slot)
    {
        foreach (Image slotImage in wandSlots)
            slotImage.color = new Color(0.5f, 0.5f, 0.5f, slotImage.color.a);
        // Picking an empty slot keeps the current wand, but the highlight is still redrawn.
        if (wands[slot] != null)
            currentWand = slot;
        wandSlots[currentWand].color = new Color(1f, 1f, 1f, wandSlots[currentWand].color.a);

       
        spawnerBullet.currentWand = wands[currentWand];
        Debug.Log(wands[currentWand].name);

    }
    void Update()
    {
        if (Mathf.Abs(Input.mouseScrollDelta.y) > Mathf.Epsilon)
            UpdateWands();
        if (Input.GetKeyDown(KeyCode.Alpha1))
            UpdateWandsKeyboard(0);
        else if (Input.GetKeyDown(KeyCode.Alpha2))
            UpdateWandsKeyboard(1);
        else if (Input.GetKeyDown(KeyCode.Alpha3))
            UpdateWandsKeyboard(2);
    }
}
