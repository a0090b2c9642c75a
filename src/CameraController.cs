using UnityEngine;

/// <summary>
/// Shows one camera at a time. Cameras 0 to 3 are the player's and 4 is the customer cutscene
/// camera; selected_camera is the player's choice, static so it lasts from level to level.
/// </summary>
public class CameraController : MonoBehaviour
{
    public GameObject[] cameras;
    public static int selected_camera;

    void Start()
    {
        activeCamera(selected_camera);
    }
    /// <summary>
    /// The camera button: moves on to the next of the player's cameras, round again after 3.
    /// </summary>
    public void changeCamera()
    {
        selected_camera++;
        if (selected_camera > 3)
        {
            selected_camera = 0;
        }
        activeCamera(selected_camera);
    }
    public void activeCamera(int val)
    {
        for (int a = 0; a < cameras.Length; a++)
        {
            if (a == val)
            {
                cameras[a].SetActive(true);
            }
            else
            {
                cameras[a].SetActive(false);
            }
        }
    }
}
