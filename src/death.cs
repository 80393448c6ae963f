/*
 * Button handlers that load the scene "1MainMenu" or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class death : MonoBehaviour
{
    public void mainMenu()
    {
        SceneManager.LoadScene("1MainMenu");
    }

    public void Exit()
    {
        Application.Quit();
    }

}
