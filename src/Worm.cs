/*
 * When a worm dies, it spawns three smaller enemies from the pool around its position before its
 * own death handling runs.
 */
using UnityEngine;

public class Worm : WarriorEnemy
{
    private PoolerEnemy objPooler;
    private int counter = 3;
    private float randz, randx;
    
    public override void Start()
    {
        base.Start();
        objPooler = PoolerEnemy.Instance;
    }

    public override void Init()
    {
        base.Init();
        counter = 3;
    }

    protected override void  OnDeath()
    {
        Enemy enemyScript;
        
        
        // Init resets counter to 3, so a pooled worm spawns children again in each life. Each
        // child gets twice the speed and a quarter of the HP, so speed 2 and HP 40 give 4 and 10.
        while(counter != 0)
        {
            randx = Random.Range(-.5f, .5f);
            randz = Random.Range(-.5f, .5f);
            Enemy smallWorm = objPooler.SpawnFromPool("Czerwmaly",transform.position + new Vector3(randx,0,randz), Quaternion.identity).GetComponent<Enemy>();
            counter--;
            smallWorm.baseSpeed = baseSpeed * 2;
            smallWorm.baseHP = baseHP / 4;
            smallWorm.SetHPToMax();
            if(enemyScript = smallWorm.GetComponent<Enemy>())
            {
               enemyScript.Init();
            }
            Debug.Log("Spawn Malych Czerwi");
        }
        base.OnDeath();
    }
}
