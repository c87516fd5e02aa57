/*
 * Calls each MainMenu handler in turn: start loads build index 1 with its player, resume on the
 * Pause object restores time scale, back_to_menu returns to the menu scene, and exit raises
 * Application.quitting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests : Play
{
    [Fact]
    public void MenuButtonsLoadQuitAndResume()
    {
        Load("Main_menu");
        bool quit = false;
        Application.quitting += () => quit = true;

        Object.FindObjectOfType<MainMenu>().start();
        Frames(0.05f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Tower Level", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Player").GetComponent<MovementSM>());

        MainMenu pause = Child(GameObject.Find("Canvas"), "Pause").GetComponent<MainMenu>();
        // Time is stopped first so that the 1 read afterwards can only come from resume.
        Time.timeScale = 0;
        pause.resume();
        Assert.Equal(1f, Time.timeScale);

        pause.back_to_menu();
        Frames(0.05f);
        Assert.Equal("Main_menu", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("Player"));

        Object.FindObjectOfType<MainMenu>().exit();
        Assert.True(quit);
    }
}
