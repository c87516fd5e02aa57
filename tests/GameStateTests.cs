/*
 * Checks how the time scale, the music and the UI panels under Canvas follow the intro video, the
 * Esc pause menu, the Tab inventory, the player's death and room clears.
 */
using UnityEngine;
using UnityEngine.Video;
using Xunit;

public class GameStateTests : Play
{
    private static GameObject Ui(string name) => Child(GameObject.Find("Canvas"), name);

    [Fact]
    public void IntroVideoPlaysOnLevelOneThenEscPausesAndResumes()
    {
        Load("Main_menu");
        // Starting from the menu plays the intro video, which holds time at 0 and hides the coins
        // until it ends.
        Object.FindObjectOfType<MainMenu>().start();
        AudioSource music = GameObject.Find("MusicTheme").GetComponent<AudioSource>();
        VideoPlayer video = Ui("VideoPlayer").GetComponent<VideoPlayer>();
        Engine.Frame();
        Assert.True(Ui("IntroVideo").activeSelf);
        Assert.True(video.gameObject.activeSelf);
        Assert.True(video.isPlaying);
        Assert.Equal(0, Time.timeScale);
        Assert.False(music.isPlaying);
        Assert.False(Child(Ui("Cash"), "Coins").activeSelf);

        Frames(3.1f);
        Assert.False(Ui("IntroVideo").activeSelf);
        Assert.False(video.gameObject.activeSelf);
        Assert.True(Child(Ui("Cash"), "Coins").activeSelf);
        Assert.True(music.isPlaying);
        Assert.Equal(1, Time.timeScale);

        Press(KeyCode.Escape);
        Assert.True(Ui("Pause").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Press(KeyCode.Escape);
        Assert.False(Ui("Pause").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TimeStopsWhilePauseOrInventoryIsOpen()
    {
        Load("Tower Level");
        Press(KeyCode.Tab);
        Assert.True(Ui("Inventory").activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Opening and closing pause over the open inventory leaves time at 0, and closing the
        // inventory under an open pause does too; time only runs once both are shut.
        Press(KeyCode.Escape);
        Press(KeyCode.Escape);
        Assert.False(Ui("Pause").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Press(KeyCode.Escape);
        Press(KeyCode.Tab);
        Assert.False(Ui("Inventory").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DeathOpensTheLoseScreenOnlyWhileTimeRuns()
    {
        Load("Tower Level");
        MovementSM player = GameObject.Find("Player").GetComponent<MovementSM>();
        AudioSource music = GameObject.Find("MusicTheme").GetComponent<AudioSource>();
        Press(KeyCode.Escape);
        // Dying while paused shows no Lose panel.
        player.TakeDamage(100);
        Assert.False(Ui("Lose").activeSelf);
        Assert.True(music.isPlaying);

        Press(KeyCode.Escape);
        // Once time runs again, 1 more damage is enough to show it.
        player.TakeDamage(1);
        Assert.True(Ui("Lose").activeSelf);
        Assert.False(music.isPlaying);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EachKillHealsUpToBaseHP()
    {
        Load("Tower Level");
        MovementSM player = GameObject.Find("Player").GetComponent<MovementSM>();
        ProgressionEventSystem progress = ProgressionEventSystem.Instance;
        progress.enemiesLeft = 5;
        player.TakeDamage(25);
        for (int kill = 0; kill < 2; kill++)
        {
            progress.enemiesLeft--;
            progress.TryBeatRoom();
        }
        // 25 damage leaves 75, and each of the two kills heals 10, giving 95.
        Assert.Equal(95, player.healthBar.slider.value);

        progress.enemiesLeft--;
        progress.TryBeatRoom();
        player.TakeDamage(10);
        // The third kill heals only up to 100, not 105, so 10 damage leaves 90.
        Assert.Equal(90, player.healthBar.slider.value);
    }
}
