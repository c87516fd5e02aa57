// Shared by the tests: a fresh world with the example's scenes, frames, and the game's logged
// exceptions, which fail the test.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected readonly List<string> log = new List<string>();
    private readonly List<string> exceptions = new List<string>();

    protected Play()
    {
        Engine.Reset();
        Time.timeScale = 1;
        // The game's own statics start as a fresh program has them.
        Equipment.activeWand = 1;
        PrefabsItem.isCarpet = false;
        Boss.onSwitchPhase = null;
        Application.logMessageReceived += (text, stack, type) =>
        {
            log.Add(text);
            if (type == LogType.Exception) exceptions.Add(text + "\n" + stack);
        };
        Scenes.Register();
    }

    /// <summary>Loads a scene as the menu does and lets the intro video of level 1 run out.</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        if (SceneManager.GetActiveScene().buildIndex == 1) Frames(3.2f);
        else Frames(0.05f);
    }

    protected static void Frames(float seconds)
    {
        for (float t = 0; t < seconds; t += 1f / 60f) Engine.Frame();
    }

    /// <summary>A key pressed for one frame, then let go.</summary>
    protected static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Frame();
        Input.SetKey(key, false);
    }

    /// <summary>Spawns an enemy from its pool and Inits it, as the spawners do.</summary>
    protected static T Spawn<T>(string tag, float x, float z) where T : Enemy
    {
        T enemy = PoolerEnemy.Instance.SpawnFromPool(tag, new Vector3(x, 0, z), Quaternion.identity).GetComponent<T>();
        enemy.Init();
        Engine.Frame();
        return enemy;
    }

    /// <summary>A warrior of the level's pool, spawned as a room does and held still, to shoot at.</summary>
    protected static Enemy Standing(float x, float z)
    {
        Enemy warrior = Spawn<WarriorEnemy>("Nymph", x, z);
        warrior.baseSpeed = 0;
        return warrior;
    }

    /// <summary>The pooled objects of a PoolerEnemy tag that are out.</summary>
    protected static GameObject[] Active(string tag) => PoolerEnemy.Instance.poolDictionary[tag].Where(go => go.activeSelf).ToArray();

    /// <summary>A child by name, active or not, as the inspector's references reach it.</summary>
    protected static GameObject Child(GameObject parent, string name)
    {
        foreach (Transform child in parent.transform)
            if (child.name == name) return child.gameObject;
        return null;
    }

    public void Dispose() => Assert.Empty(exceptions);
}
