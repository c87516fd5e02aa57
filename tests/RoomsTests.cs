/*
 * Walks the player through the rooms of the levels and checks room spawns, the end-of-level
 * portal, the layout generator and equipment carried through a portal. Walk moves until a
 * condition holds, with a 600-frame cap. Spawned gathers every active pooled enemy, and Ui returns
 * an inventory image.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RoomsTests : Play
{
    private static Transform Rooms => GameObject.Find("Rooms").transform;

    private static RoomVisited Room(int i) => Rooms.GetChild(i).GetComponent<RoomVisited>();

    private static Transform Player => GameObject.Find("Player").transform;

    private static void Walk(float h, float v, System.Func<bool> until)
    {
        Input.SetAxis("Horizontal", h);
        Input.SetAxis("Vertical", v);
        // 600 frames is ten seconds at 60 a second, so a condition that never holds only ends the
        // walk.
        for (int i = 0; i < 600 && !until(); i++) Engine.Frame();
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Engine.Frame();
    }

    private static Enemy[] Spawned() => PoolerEnemy.Instance.poolDictionary.Values.SelectMany(pool => pool)
        .Where(go => go.activeSelf).Select(go => go.GetComponent<Enemy>()).Where(e => e != null).ToArray();

    private static string Coins() => GameObject.Find("Coins").GetComponent<TextMeshProUGUI>().text;

    private static Image Ui(string name) => Child(Child(GameObject.Find("Canvas"), "Inventory"), name).GetComponent<Image>();

    [Fact]
    public void EnteringARoomSpawnsItsEnemiesAndTheThirdBeatenRoomShowsAPortal()
    {
        // The seed fixes the spawn and portal choices for the checks below.
        Random.InitState(1);
        Load("Tower Level");
        Assert.Null(Object.FindObjectOfType<Enemy>()); // none stands outside the rooms
        foreach (int i in new[] { 1, 0, 3 }) // straight south from the start: the north, middle and south rooms
        {
            Assert.Null(Object.FindObjectOfType<NextWorldPortal>());
            Walk(0, -1, () => Room(i).visited);
            Assert.Equal(Color.green, Room(i).mapMarker.color);
            Frames(0.55f);
            Enemy[] enemies = Spawned();
            Assert.Equal(6, enemies.Length); // this room's six spawners only
            Assert.Equal(6, ProgressionEventSystem.Instance.enemiesLeft);
            Assert.All(enemies, e => Assert.InRange((e.transform.position - Room(i).transform.position).magnitude, 0, 5));
            // Spawned is read again each pass, so any enemy still active after a round of hits is
            // hit again.
            while (Spawned().Length > 0)
                foreach (Enemy enemy in Spawned())
                {
                    (enemy as Mushroom)?.UnHide(); // its animation's event
                    enemy.TakeDamage(100);
                }
            Assert.Equal(0, ProgressionEventSystem.Instance.enemiesLeft);
        }
        GameObject portal = Object.FindObjectOfType<NextWorldPortal>().gameObject;
        // The portal shows in one of the two rooms not visited, 2 or 4.
        Assert.True(portal == Room(2).portal || portal == Room(4).portal); // an unvisited room's
        Assert.InRange(portal.transform.position.y, 0.61f, 0.65f);
        Assert.Null(portal.transform.parent);
    }

    [Fact]
    public void TheGeneratorTurnsTheLayoutPutsThePlayerInItsRoomAndOpensThePassages()
    {
        Random.InitState(3);
        Load("Forest Level");
        Frames(0.15f);
        // The layout turns by 45 plus a multiple of 90 degrees.
        Assert.Equal(45, Rooms.parent.eulerAngles.y % 90, 2);
        // Single also checks that exactly one room is visited at the start.
        RoomVisited mine = Rooms.Cast<Transform>().Select(r => r.GetComponent<RoomVisited>()).Single(r => r.visited);
        Assert.Equal("PlayerSpot", mine.transform.GetChild(5).name);
        Assert.Equal(mine.transform.GetChild(5).position, Player.position);
        Assert.Null(mine.GetComponentInChildren<RoomTrigger>());

        Vector3 middle = Rooms.GetChild(0).position;
        // The walls are children of each room's first child, and an inactive wall is an open
        // passage.
        Transform[] open = Rooms.Cast<Transform>().SelectMany(r => r.GetChild(0).Cast<Transform>()).Where(w => !w.gameObject.activeSelf).ToArray();
        Assert.Equal(8, open.Length); // four around the middle room, one in each other room, facing it
        // Rounded distances from the middle room: 5 for its own four openings and 7 for the facing
        // one in each other room.
        Assert.Equal(new[] { 5f, 5, 5, 5, 7, 7, 7, 7 }, open.Select(w => System.MathF.Round((w.position - middle).magnitude)).OrderBy(d => d));
        Assert.Contains(open, w => w.position == GameObject.Find("EntranceBlocker(Clone)").transform.position);
    }

    [Fact]
    public void ThePortalSavesTheEquipmentAndTheNextLevelRestoresIt()
    {
        Load("Tower Level");
        PrefabsItem.SpawnItem(new Vector3(-3, 0, 0), new Item { itemType = Item.TypeItem.RunePower, amount = 1 });
        PrefabsItem.SpawnItem(new Vector3(-4.6f, 0, 0), new Item { itemType = Item.TypeItem.RuneStrength, amount = 1 });
        // Walking north until 20 coins are held, then back south, means the coins are carried into
        // the next level and checked at the end.
        Walk(0, 1, () => Coins() == "20");
        Walk(0, -1, () => Player.position.z < 0.1f);
        Walk(-1, 0, () => Player.position.x < -4.5f); // the shoe, then the power, speed and strength runes
        Transform slots = Child(Child(GameObject.Find("Canvas"), "Inventory"), "ItemSlots").transform;
        for (int wand = 0; wand <= 3; wand++) // the shoe, then a rune on each wand
        {
            if (wand > 0) Ui("WandButton" + wand).GetComponent<WandID>().ID();
            // Child 0 is clicked each time, relying on the pickup order given above: shoe first,
            // then a rune for wands 1, 2 and 3 in turn.
            slots.GetChild(0).GetComponent<GUIClickController>().OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Left });
        }

        GameObject portal = Room(0).portal;
        portal.SetActive(true);
        // Two units west of the portal, with y brought down to ground level, so walking east
        // enters it.
        Player.position = portal.transform.position + new Vector3(-2, -portal.transform.position.y, 0);
        Walk(1, 0, () => SceneManager.GetActiveScene().buildIndex == 2);
        Assert.Equal("Forest Level", SceneManager.GetActiveScene().name);
        Frames(0.2f);

        Assert.Equal(6, Player.GetComponent<MovementSM>().baseSpeed);
        Wand[] wands = Object.FindObjectOfType<WandManager>().wands;
        // WandButton n fills wands[n - 1]: power on 0, speed on 1, strength as damage on 2.
        Assert.Equal((1.5f, 1.5f, 1.5f), (wands[0].powerRuneMultiplier, wands[1].speedRuneMultiplier, wands[2].damageRuneMultiplier));
        // The active wand reads 1 in the new level although wand 3 was the last one chosen.
        Assert.Equal(1, Equipment.activeWand);
        Assert.Equal(ItemAssets.Instance.shoeWizard, Ui("EquipSlot0").sprite);
        Assert.Equal(new[] { ItemAssets.Instance.runePower, ItemAssets.Instance.runeSpeed, ItemAssets.Instance.runeStrength },
            new[] { Ui("RuneSlot1_0").sprite, Ui("RuneSlot2_0").sprite, Ui("RuneSlot3_0").sprite });
        Assert.Equal("20", Coins());
    }
}
