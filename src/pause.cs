/*
 * Toggles a pause menu with Escape: Paused shows the panel and sets Time.timeScale to 0, Resume
 * hides it and restores 1, and isPaused decides which one Escape calls. Other buttons open
 * settings, quit, or load "1MainMenu" after resetting the time scale, so the next scene does not
 * start frozen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public bool isPaused;
    public GameObject pause;
    public GameObject settings;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPaused)
            {
                Resume();
            }
            else
            {
                Paused();
            }

        }
    }

    public void Resume()
    {
        pause.SetActive(false);
        Time.timeScale = 1f;
        isPaused = false;
    }

    public void Paused()
    {
        pause.SetActive(true);
        Time.timeScale = 0f;
        isPaused = true;
    }

    public void ToSettings()
    {
        pause.SetActive(false);
        settings.SetActive(true);

    }

    public void mainMenu()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("1MainMenu");
    }
    public void Exit()
    {
        Application.Quit();
    }

}
