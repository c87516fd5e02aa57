/*
 * Drives the inventory screen of the "Tower Level" scene and checks what using, taking off,
 * dropping, selling and hovering items does to the player, the wands and the slot images. The
 * helpers move the player by holding the axes for a time, toggle the screen with a short Tab
 * press, reach inventory children by name and fire slot click events straight at their handlers.
 * PickUpBoth is the shared start: load, walk left one second, open the screen. The tests that use
 * it expect the shoe and the speed rune to be in slots by then.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : Play
{
    /// <summary>
    /// The axes are zeroed and 0.1 s more is run so the player has stopped before the next step
    /// reads positions.
    /// </summary>
    private static void Walk(float h, float v, float seconds)
    {
        Input.SetAxis("Horizontal", h);
        Input.SetAxis("Vertical", v);
        Frames(seconds);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Frames(0.1f);
    }

    /// <summary>
    /// At 60 frames a second, 0.02 s is two frames held and two released, so the key is seen going
    /// down and then up once.
    /// </summary>
    private static void Tab()
    {
        Input.SetKey(KeyCode.Tab, true);
        Frames(0.02f);
        Input.SetKey(KeyCode.Tab, false);
        Frames(0.02f);
    }

    /// <summary>
    /// Child walks the transforms, so this reaches inventory parts that are inactive, which
    /// GameObject.Find skips.
    /// </summary>
    private static GameObject Ui(string name) => Child(Child(GameObject.Find("Canvas"), "Inventory"), name);

    /// <summary>
    /// Returns the first slot whose item has this type, skipping empty slots through ?.; null means
    /// no slot holds it, and tests use that to show an item has left.
    /// </summary>
    private static ItemSlot Slot(Item.TypeItem type)
    {
        foreach (Transform slot in Ui("ItemSlots").transform)
            if (slot.GetComponent<ItemSlot>().currentItem?.itemType == type) return slot.GetComponent<ItemSlot>();
        return null;
    }

    /// <summary>
    /// Only the button is set on the event, so the click needs no raycast or pointer position.
    /// </summary>
    private static void Click(ItemSlot slot, PointerEventData.InputButton button) =>
        slot.GetComponent<GUIClickController>().OnPointerClick(new PointerEventData { button = button });

    private static MovementSM PickUpBoth()
    {
        Load("Tower Level");
        Walk(-1, 0, 1);
        Tab();
        return GameObject.Find("Player").GetComponent<MovementSM>();
    }

    [Fact]
    public void ShoeAndRuneAreUsedAndTakenOff()
    {
        MovementSM player = PickUpBoth();
        Wand wand = GameObject.Find("WandSlots").GetComponent<WandManager>().wands[1];
        // Before anything is used, the speed rune's slot is laid out at x = 300.
        Assert.Equal(new Vector2(300, 0), Slot(Item.TypeItem.RuneSpeed).GetComponent<RectTransform>().anchoredPosition);

        Click(Slot(Item.TypeItem.ShoeWizard), PointerEventData.InputButton.Left);
        // wands[1], read above, is the wand this button selects, and its rune shows in
        // RuneSlot2_0.
        Ui("WandButton2").GetComponent<WandID>().ID(); // runes go on the second wand
        Click(Slot(Item.TypeItem.RuneSpeed), PointerEventData.InputButton.Left);
        // The shoe lifts base speed from 5 to 6, and the rune sets that wand's speed multiplier to
        // 1.5.
        Assert.Equal(6, player.baseSpeed);
        Assert.Equal(1.5f, wand.speedRuneMultiplier);
        Assert.Equal(ItemAssets.Instance.shoeWizard, Ui("EquipSlot0").GetComponent<Image>().sprite);
        Assert.Equal(ItemAssets.Instance.runeSpeed, Ui("RuneSlot2_0").GetComponent<Image>().sprite);
        // A used item's slot is hidden rather than removed, which is why two children are counted
        // again once both come back.
        Assert.False(Ui("ItemSlots").transform.GetChild(0).gameObject.activeSelf);

        Ui("EquipSlot0").GetComponent<ButtonID>().ID();
        Ui("RuneSlot2_0").GetComponent<RuneID>().ID();
        Assert.Equal(5, player.baseSpeed);
        // Compared to five decimal places only, so a small float error after removal still passes.
        Assert.Equal(1f, wand.speedRuneMultiplier, 5);
        Assert.Equal(ItemAssets.Instance.emptySlot, Ui("EquipSlot0").GetComponent<Image>().sprite);
        Assert.Equal(ItemAssets.Instance.emptySlot, Ui("RuneSlot2_0").GetComponent<Image>().sprite);
        Assert.NotNull(Slot(Item.TypeItem.ShoeWizard));
        Assert.NotNull(Slot(Item.TypeItem.RuneSpeed));
        Assert.Equal(2, Ui("ItemSlots").transform.childCount);
    }

    [Fact]
    public void RingAndHealthRuneHealOnlyWhileWorn()
    {
        Load("Tower Level");
        // These two spawn on the path of the one-second walk left, so the walk collects them along
        // with the items already there.
        PrefabsItem.SpawnItem(new Vector3(-2, 0, 0), new Item { itemType = Item.TypeItem.RingWizard, amount = 1 });
        PrefabsItem.SpawnItem(new Vector3(-3, 0, 0), new Item { itemType = Item.TypeItem.RuneHealth, amount = 1 });
        Walk(-1, 0, 1);
        Tab();
        Click(Slot(Item.TypeItem.RingWizard), PointerEventData.InputButton.Left);
        // The rune lands in RuneSlot1_0 because Play's constructor sets the active wand to 1 and
        // no wand button is pressed here.
        Click(Slot(Item.TypeItem.RuneHealth), PointerEventData.InputButton.Left);
        // Both are taken off before any damage, so the heal checked below must come without them.
        Ui("EquipSlot0").GetComponent<ButtonID>().ID();
        Ui("RuneSlot1_0").GetComponent<RuneID>().ID();
        Tab();
        MovementSM player = GameObject.Find("Player").GetComponent<MovementSM>();
        player.TakeDamage(50);
        Standing(0, 5).TakeDamage(100);
        Assert.Equal(60, player.healthBar.slider.value, 3); // the base heal alone
    }

    [Fact]
    public void TakingOffAnEmptySlotChangesNothing()
    {
        MovementSM player = PickUpBoth();
        Ui("EquipSlot1").GetComponent<ButtonID>().ID();
        Ui("RuneSlot2_3").GetComponent<RuneID>().ID();
        // Each empty slot logs this message once, giving two, while speed and inventory stay as
        // they were.
        Assert.Equal(2, log.FindAll(l => l.StartsWith("Bad type rune or item")).Count);
        Assert.Equal(5, player.baseSpeed);
        Assert.NotNull(Slot(Item.TypeItem.ShoeWizard));
        Assert.NotNull(Slot(Item.TypeItem.RuneSpeed));
    }

    [Fact]
    public void RightClickDropsNearThePlayerOrSellsOnTheCarpet()
    {
        MovementSM player = PickUpBoth();
        // The seed fixes where the dropped shoe lands, so it falls within the 3-unit search
        // radius.
        Random.InitState(2);
        Click(Slot(Item.TypeItem.ShoeWizard), PointerEventData.InputButton.Right);
        Assert.Null(Slot(Item.TypeItem.ShoeWizard));
        PrefabsItem dropped = null;
        foreach (Collider near in Physics.OverlapSphere(player.transform.position, 3))
            dropped = near.GetComponent<PrefabsItem>() ?? dropped;
        Assert.Equal(Item.TypeItem.ShoeWizard, dropped.GetItem().itemType);

        Tab();
        // 0.6 s south puts the player on the carpet, and there a right-click sells instead of
        // dropping.
        Walk(0, -1, 0.6f);
        Assert.True(PrefabsItem.isCarpet);
        Tab();
        Click(Slot(Item.TypeItem.RuneSpeed), PointerEventData.InputButton.Right);
        Assert.Null(Slot(Item.TypeItem.RuneSpeed));
        Assert.Equal("5", GameObject.Find("Coins").GetComponent<TMPro.TextMeshProUGUI>().text);
        // Unity's overloaded != treats a destroyed object as null, so this shows the dropped shoe
        // was not removed by the sale.
        Assert.True(dropped != null);
        Tab();
        Walk(0, 1, 0.6f);
        Assert.False(PrefabsItem.isCarpet);
    }

    [Fact]
    public void TooltipShowsTheHoveredItemsDescription()
    {
        PickUpBoth();
        GameObject tooltip = Child(GameObject.Find("Canvas"), "Tooltip");
        // Hovering the empty equip slot must leave the tooltip hidden.
        Ui("EquipSlot0").GetComponent<ControlerMouse>().OnPointerEnter(new PointerEventData());
        Assert.False(tooltip.activeSelf);

        Input.mousePosition = new Vector3(200, 150, 0);
        Slot(Item.TypeItem.ShoeWizard).GetComponent<ControlerMouse>().OnPointerEnter(new PointerEventData());
        Assert.True(tooltip.activeSelf);
        Assert.Equal("shoeWizard description", tooltip.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        // The tooltip is placed at the mouse position set above.
        Assert.Equal(new Vector3(200, 150, 0), tooltip.transform.localPosition);
        Slot(Item.TypeItem.ShoeWizard).GetComponent<ControlerMouse>().OnPointerExit(new PointerEventData());
        Assert.False(tooltip.activeSelf);
    }
}
