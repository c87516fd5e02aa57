/*
 * Acts as the central hub for room progress events. Rooms report entries and kills here, listeners
 * subscribe to the events, and beaten rooms count down toward a portal. enemiesLeft is set from
 * outside and read whenever a kill is reported. When the room count reaches zero, a random
 * unvisited room under the "Rooms" object has its portal shown.
 */
using System;
using UnityEngine;

public class ProgressionEventSystem : MonoBehaviour
{
    private static ProgressionEventSystem _instance;
    [HideInInspector] public int enemiesLeft;
    [SerializeField] int roomsTillPortal;

    public static ProgressionEventSystem Instance
    {
        get
        {
            if(_instance == null)
            {
                Debug.LogError("ProgressionEventSystem is null");
            }
            return _instance;
        }
    }
    private void Awake()
    {
        _instance = this;
    }
    private void SpawnPortal() // shows portal after a few rooms
    {
        
        Transform roomsParent = GameObject.Find("Rooms").transform;
        bool notFound = true;
        // Keeps drawing random rooms until one whose RoomVisited is not visited turns up, then
        // activates that room's portal.
        while (notFound)
        {
            Transform room = roomsParent.GetChild(UnityEngine.Random.Range(0, roomsParent.childCount));
            if (!room.GetComponent<RoomVisited>().visited)
            {
                room.GetComponent<RoomVisited>().portal.SetActive(true);
                notFound = false;
                Debug.Log("Portal Spawned");
            }
        }
        
    }
    private void CounterToPortal()
    {
        // Only an exact hit of 0 spawns the portal. Starting at 3, the third beaten room spawns
        // it, and later rooms push the count below 0 without a second spawn.
        roomsTillPortal--;
        if(roomsTillPortal == 0)
        {
            SpawnPortal();
        }
    }
    //player enters triggers
    public event Action<int> onRoomEnter;
    public void RoomEnter(int id)
    {
        if(onRoomEnter != null)
        {
            onRoomEnter(id);
        }
        Debug.Log("Room entered");
    }

    //Room beaten - last enemy dies
    public event Action onBeatRoom;
    /// <summary>
    /// Called once per kill. It raises onBeatEnemy every time. When enemiesLeft is 0 or less it
    /// raises onBeatRoom, if anything listens, and counts the room toward the portal.
    /// </summary>
    public void TryBeatRoom()
    {
        Debug.Log("Enemies left: " + enemiesLeft);
        //invoke event for beating 1 enemy
        onBeatEnemy?.Invoke();
        //try invoke event for beating all
        if (enemiesLeft <= 0)
        {
            onBeatRoom?.Invoke();
            CounterToPortal(); // if all enemies beaten, counter to roomsTillPortal
            Debug.Log("All enemies beaten");
        }
    }
    //trigger event for beating individual enemies
    public event Action onBeatEnemy;
   
    //boss beaten
    public event Action onBeatBoss;
    public void BeatBoss()
    {
        if (onBeatBoss != null)
        {
            onBeatBoss();
            Debug.Log("The Boss has been beaten");
        }
    }

    //End of dialogue or training period
    public event Action onDialogueOver;
    public void EndDialogue()
    {
        if (onDialogueOver != null)
        {
            onDialogueOver();
        }
    }
}
