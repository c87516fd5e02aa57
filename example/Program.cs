// The start: registers the scenes built in code, loads the menu, presses start as its button
// would, and plays "Tower Level" with scripted input, printing the game's own log. With a scene
// name as argument it starts in that scene instead.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    private static bool quit;

    private static void Say(string line) => Console.WriteLine("[example] " + line);

    private static bool Play(float seconds)
    {
        for (float t = 0; t < seconds && !quit; t += 1f / 60f) Engine.Frame();
        return !quit;
    }

    public static void Main(string[] args)
    {
        Application.quitting += () => quit = true;
        Scenes.Register();
        string start = args.Length > 0 ? args[0] : "Main_menu";
        SceneManager.LoadScene(start);
        Say("loaded " + SceneManager.GetActiveScene().name);
        if (start == "Main_menu")
        {
            Engine.Frame();
            Say("start pressed");
            UnityEngine.Object.FindObjectOfType<MainMenu>().start();
            Say("loaded " + SceneManager.GetActiveScene().name);
        }
        if (SceneManager.GetActiveScene().name != "Tower Level") { Play(3); return; }

        Transform player = GameObject.Find("Player").transform;
        if (!Play(3.5f)) return;
        Say("intro over, time scale " + Time.timeScale);

        Say("walking right from " + player.position);
        Input.SetAxis("Horizontal", 1);
        if (!Play(1)) return;
        Input.SetAxis("Horizontal", 0);
        Input.mousePosition = new Vector3(Screen.width * 0.626f, Screen.height * 0.285f, 0); // over the chest's floor point
        if (!Play(2)) return; // the camera settles over the player
        Say("player now at " + player.position);

        GameObject chest = GameObject.Find("Chest");
        Say("holding the left button over the floor by the chest at " + chest.transform.position);
        Input.SetMouseButton(0, true);
        if (!Play(0.3f)) return;
        Input.SetMouseButton(0, false);
        GameObject hit = null;
        for (int frame = 0; frame < 300 && hit == null && Play(1f / 60f); frame++) hit = GameObject.Find("HitParticle(Clone)");
        Say(hit != null ? "a shot landed at " + hit.transform.position : "no shot landed");
        Say(chest.activeSelf ? "the chest stands" : "the shot broke the chest");
        if (!Play(1)) return;
        Say("done");
    }
}
