/*
 * Waits two seconds after Start, then loads the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        Invoke("switchScreen",2);
	}
    void switchScreen()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
