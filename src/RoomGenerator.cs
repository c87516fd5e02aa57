/*
 * Replaces a room placeholder with a built room at Start. It instantiates a random room prefab at
 * the same pose under the same parent and opens the chosen passages. For an ordinary room it turns
 * the room's children 3 and 4 randomly; for the player's room it marks the room visited and
 * removes child 4 instead. Finally it destroys itself. WithPlayer must be called before Start to
 * take effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomGenerator : MonoBehaviour
{
    public List<GameObject> roomConfigurations; //configurations for passages, order in childs 3,4. Only one tunnel and two tunnel rooms
    [SerializeField] bool asymetrical; //for room with the same passages only needs rotate four times else, two times
    //stuff per passage
    [Header("Passages")]
    public GameObject entranceBlockerPrefab; //instatiate when there's an entrance on that side
    [SerializeField] bool passageUp;
    [SerializeField] bool passageRight;
    [SerializeField] bool passageDown;
    [SerializeField] bool passageLeft;
    private bool withPlayer;
    Transform passageWallsParent;

    public void WithPlayer()
    {
        withPlayer = true;
    }
    /// <summary>
    /// Walls sit under child 0 of the new room as up 0, right 1, down 2 and left 3. Each enabled
    /// passage hides its wall and spawns an entrance blocker at the wall's position and rotation.
    /// The blocker goes at the scene root, since no parent is given.
    /// </summary>
    void SetPassages()
    {
        if (passageLeft)
        {
            Transform passage = passageWallsParent.GetChild(3); //get room wall
            passage.gameObject.SetActive(false); //disable
            Instantiate(entranceBlockerPrefab, passage.position, passage.rotation); //spawn door locker
        }
        if (passageDown)
        {
            Transform passage = passageWallsParent.GetChild(2);
            passage.gameObject.SetActive(false);
            Instantiate(entranceBlockerPrefab, passage.position, passage.rotation);
        }
        if (passageRight)
        {
            Transform passage = passageWallsParent.GetChild(1);
            passage.gameObject.SetActive(false);
            Instantiate(entranceBlockerPrefab, passage.position, passage.rotation);
        }
        if (passageUp)
        {
            Transform passage = passageWallsParent.GetChild(0);
            passage.gameObject.SetActive(false);
            Instantiate(entranceBlockerPrefab, passage.position, passage.rotation);
        }
    }
    void Randomize()
    {
        float yRotation;
        int rand;
        // When asymetrical is set, only 0 or 180 degrees can come out; otherwise each of the four
        // quarter turns is equally likely. The passage walls under child 0 are not turned.
        if (!asymetrical)
            rand = Random.Range(0, 4);
        else
            rand = Random.Range(0, 2); //use only pi/2 (two times) if asymetrical
        switch ( rand )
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
        //rotate both door stuffs
        passageWallsParent.parent.GetChild(3).Rotate(new Vector3(0, 1, 0), yRotation); 
        passageWallsParent.parent.GetChild(4).Rotate(new Vector3(0, 1, 0), yRotation);
    }
    // Start is called before the first frame update
    void Start()
    {
        passageWallsParent = Instantiate(roomConfigurations[Random.Range(0, roomConfigurations.Count)], transform.position, transform.rotation, transform.parent).transform.GetChild(0);
        SetPassages();
        if (!withPlayer)
            Randomize();
        else
        {
            passageWallsParent.parent.GetComponent<RoomVisited>().SetVisited();
            Destroy(passageWallsParent.parent.GetChild(4).gameObject);
        }
        // The placeholder is removed once the room is built. The new room stays because it was
        // parented to this object's parent, not to this object.
        Destroy(this.gameObject);
    }
}
