/*
 * Holds the menu button handlers: start and back_to_menu load scenes by name, resume sets the time
 * scale back to 1, and exit quits. Start resets the time scale only in the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    void Start()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
            Time.timeScale = 1f;
    }

    public void exit()
    {
        Application.Quit();
    }

    public void start()
    {
        SceneManager.LoadScene("Tower Level");
    }

    public void back_to_menu()
    {
        SceneManager.LoadScene("Main_menu");
    }

    public void resume()
    {
       
        Time.timeScale = 1f;
    }
}
