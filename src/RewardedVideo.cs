/*
 * Listens for the rewarded ad's completion. OnEnable loads the ad when the plugin is initialized
 * and subscribes onRewardedVideoComplete, and OnDisable unsubscribes it. A completed video
 * restarts the countdown through TimeController.startTimerAgain and returns to panel 1, while the
 * failure callbacks show panel 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RewardedVideo : MonoBehaviour
{
    public bool _isLoaded;
    public GameObject time_manager;
    private bool _isCompleted;
    private bool _videoFailure;
    private bool _failedToShow;
    UIReferences ui_reference;

    // Use this for initialization
    void Start()
    {
        ui_reference = this.gameObject.GetComponentInParent<UIReferences>();
    }

    // Register for ad events
    void OnEnable()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.LoadRewarded(3);
        }
        ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoComplete;
    }

    // Unregister for ad events
    void OnDisable()
    {
        // Unsubscribing stops the static event from calling into this component after it is
        // disabled or destroyed.
        ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoComplete;
    }

    // Callbacks
    public void onRewardedVideoLoaded()
    {
        _isLoaded = true;
    }

    public void onRewardedVideoComplete()
    {
        // PanelManager clears isRewarded before showing the video. Setting it true here means a
        // repeated completion event restarts the timer only once.
        if (!PluginsInitialization.isRewarded)
        {
            _isCompleted = true;
            time_manager.GetComponent<TimeController>().startTimerAgain();
            ui_reference.panelManager.GetComponent<PanelManager>().activatingPanels(1);
            PluginsInitialization.isRewarded = true;
        }
    }

    public void onRewardedVideoFailure()
    {
        _videoFailure = true;
        ui_reference.panelManager.GetComponent<PanelManager>().activatingPanels(3);
    }

    public void onRewardedVideoFailedToShow()
    {
        _failedToShow = true;
        ui_reference.panelManager.GetComponent<PanelManager>().activatingPanels(3);
    }    
}
