/*
 * Spawns a fixed number of minions on a timer, then waits in this state until the room is cleared.
 * Enter subscribes to the room-beaten event and Exit removes that handler, so only the active
 * state reacts to it. The event's handler sends the boss back to its current phase's attack state.
 */
using UnityEngine;

public class BossSpawnEnemiesState : BaseBossState
{
    private float _spawnCooldown;
    private float _attackTimer;
    private float _enemyCount;
    private float _enemiesLeft;
    public BossSpawnEnemiesState(Boss stateMachine, float spawnCooldown, float enemyCount) : base("BossSpawnEnemiesState", stateMachine)
    {
        _spawnCooldown = spawnCooldown;
        _enemyCount = enemyCount;
    }

    public override void Enter()
    {
        _attackTimer = _spawnCooldown;
        _enemiesLeft = _enemyCount;

        // Enter and Exit must stay paired; each Enter without an Exit would add another handler.
        ProgressionEventSystem.Instance.onBeatRoom += goBackToAttacking;

        base.Enter();
    }

    public override void UpdateLogic()
    {
        _attackTimer -= Time.deltaTime;

        // A type is rolled every frame but used only on frames where a spawn happens, with each
        // type equally likely.
        string enemy = "";

        switch (Random.Range(0, 2))
        {
            case 0:
                enemy = "Small_Demon";
                break;
            case 1:
                enemy = "Nymph";
                break;
        }

        if (_attackTimer <= 0 && _enemiesLeft > 0)
        {
            // Init adds the new enemy to the progression counter of enemies left. The position is
            // random within ±3.5 on x and z at height 0.8.
            PoolerEnemy.Instance.SpawnFromPool(enemy, new Vector3(Random.Range(-3.5f, 3.5f), 0.8f, Random.Range(-3.5f, 3.5f)), Quaternion.identity).GetComponent<Enemy>().Init();
            _attackTimer = _spawnCooldown;

            // With a count of 3 and a cooldown of 1, enemies appear at one, two and three seconds,
            // and the flag clears on the third spawn.
            if (_enemiesLeft == 1)
            {
                stateMachine.anim.SetBool("IsAttacking", false);
            }
            _enemiesLeft--;
        }
    }

    public override void Exit()
    {
        ProgressionEventSystem.Instance.onBeatRoom -= goBackToAttacking;
        base.Exit();
    }

    private void goBackToAttacking()
    {
        stateMachine.ChangeState(stateMachine.phases[stateMachine.currentPhase]);
    }

}
