using UnityEngine;

public class mainmenu : MonoBehaviour
{

    public GameObject settings;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Only shows the settings panel; the menu stays active underneath.
    /// </summary>
    public void ToSettings()
    {
        settings.SetActive(true);
    }

    public void Exit()
    {
        Application.Quit();

    }
}
