/*
 * Waits two seconds, then loads the FreeRide scene. Level selection, restart and next all load
 * this scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour 
{
	// Use this for initialization
	IEnumerator Start () 
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("FreeRide");
	}
}
