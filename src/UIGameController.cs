/*
 * Publishes the most recently awakened instance through a static field, so other scripts can reach
 * its text.
 */
using UnityEngine.UI;
using UnityEngine;

public class UIGameController : MonoBehaviour
{
    public static UIGameController runtime;

    public Text EngineForceView;

    private void Awake()
    {
        runtime = this;
    }

    void Update()
    {

    }
}
