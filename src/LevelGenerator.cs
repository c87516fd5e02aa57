/*
 * Builds a level at Start. It instantiates a random layout prefab under this object, turns it -45
 * degrees and then a random quarter turn, and marks a random room as the player's room. A tenth of
 * a second later it moves the player to that room's child 5.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelGenerator : MonoBehaviour
{
    public List<GameObject> configurations;
    private Transform roomsParent;
    private int playerRoomId;

    void Randomize()
    {
        float yRotation;
        switch (Random.Range(0, 4))
        {
            case 0:
                yRotation = 0;
                break;
            case 1:
                yRotation = 180;
                break;
            case 2:
                yRotation = 90;
                break;
            default:
                yRotation = 270;
                break;
        }
        roomsParent.parent.Rotate(new Vector3(0, 1, 0), yRotation);
    }
    void SpawnRandomConfiguration()
    {
        roomsParent = Instantiate(configurations[Random.Range(0, configurations.Count)], transform).transform.GetChild(1);
        roomsParent.parent.Rotate(new Vector3(0, 1, 0), -45);
        Randomize();
    }
    void SetPlayerInRandomRoom()
    {
        // WithPlayer is set right after the layout is instantiated, before the room generators'
        // Start runs, so the chosen room is built as the player's room.
        playerRoomId = Random.Range(0, roomsParent.childCount);
        roomsParent.GetChild(playerRoomId).GetComponent<RoomGenerator>().WithPlayer();
        Invoke("MovePlayer", 0.1f); 
    }
    void MovePlayer()
    {
        Transform playerRoom = roomsParent.GetChild(playerRoomId);
        GameObject.Find("Player").transform.position = playerRoom.GetChild(5).position;
    }
    void Start()
    {
        SpawnRandomConfiguration();
        SetPlayerInRandomRoom();
    }
}
