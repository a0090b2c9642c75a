using UnityEngine;

/// <summary>
/// Shows one camera at a time. Cameras 0 to 3 are the player's and 4 is the customer cutscene
/// camera; j is the player's choice, static so it lasts from level to level.
/// </summary>
public class CameraController : MonoBehaviour
{
    public GameObject[] cameras;
    public static int j;

    void Start()
    {
        activeCamera(j);
    }
    /// <summary>
    /// The camera button: moves on to the next of the player's cameras, round again after 3.
    /// </summary>
    public void changeCamera()
    {
        j++;
        if (j > 3)
        {
            j = 0;
        }
        activeCamera(j);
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
