/*
 * Spawns counter pooled "Slime" enemies, one per 0.5 seconds, after a room-enter event with this
 * spawner's non-zero roomId. Each is placed at a random offset of up to spawnRadius on x and z,
 * Init is called on it, and a message is logged. Start disables the required BoxCollider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class spawnerSlime : MonoBehaviour, IChangeID
{
    [SerializeField]
    private int roomId;

    PoolerEnemy objPooler;

    public int counter;

    private float randz;
    private float randx;

    [SerializeField]
    LayerMask layer;

    [SerializeField]
    private float spawnRadius;

    public void ChangeID(int newID)
    {
        roomId = newID;
    }

    void Start()
    {
        GetComponent<BoxCollider>().enabled = false;
        objPooler = PoolerEnemy.Instance;
        ProgressionEventSystem.Instance.onRoomEnter += Spawn;
    }

    void Spawn(int id)
    {
        StartCoroutine(SpawnAll(id));
    }
    IEnumerator SpawnAll(int id)
    {

        // counter carries over between events, so re-entering the room spawns only the remainder;
        // id 0 never matches.
        while (counter != 0 && (id == roomId && id != 0))
        {
            yield return new WaitForSeconds(.5f);
            randx = Random.Range(-spawnRadius, spawnRadius);
            randz = Random.Range(-spawnRadius, spawnRadius);

            
                GameObject enemy = objPooler.SpawnFromPool("Slime", transform.position + new Vector3(randx, 0, randz), Quaternion.identity);
                counter--;
            Enemy enemyScript;
            // Init is called only if an Enemy component is found on the spawned object.
            if (enemyScript = enemy.GetComponent<Enemy>())
            {
                enemyScript.Init();
            }
            Debug.Log("Spawn Slimów");
        }
    }
}
