using UnityEngine;

public class ExitApplication : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Escape quits only while the main menu canvas is shown, leaving Escape free on other
        // pages.
        if (Input.GetKeyDown(KeyCode.Escape) && UIController.instance.dCanvas["MainMenuPage"].activeInHierarchy)
        {
            Application.Quit();
        }
    }
}
