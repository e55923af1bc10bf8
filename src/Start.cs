/*
 * Menu button handlers: play loads the ingame scene and quit closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Start : MonoBehaviour
{
    public void play() {

        SceneManager.LoadScene("ingame");

    }

    public void quit() {

        Application.Quit();

    }

}
