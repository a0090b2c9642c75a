/*
 * Removes its game object two seconds after it starts, or at once when Z, X or C is pressed.
 */
using System.Collections;
using UnityEngine;

public class DestroyEffect : MonoBehaviour
{

	void Start()
	{
		StartCoroutine(DestroyExplosion());

	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.X) || Input.GetKeyDown(KeyCode.C))
		{
			Destroy(transform.gameObject);
		}
	}

	IEnumerator DestroyExplosion()
	{
		// This coroutine runs even if a key press has already destroyed the object.
		yield return new WaitForSeconds(2);
        Destroy(transform.gameObject);
    }
}
