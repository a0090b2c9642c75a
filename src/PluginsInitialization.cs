/*
 * Holds static ad flags that the other ad scripts read, and marks the plugin initialized when the
 * ad SDK raises its success event.
 */
using UnityEngine;


public class PluginsInitialization : MonoBehaviour
{
    public static bool isRewarded;
    public static bool isPluginInitialized = false;
    public static bool isConsent;

    public static bool isRemoveAds
    {
        get
        {
            // Stored in PlayerPrefs, so it persists between sessions. A missing key or any value
            // other than 1 reads as false.
            return PlayerPrefs.GetInt("RemoveAds", 0) == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt("RemoveAds", value ? 1 : 0);
        }
    }

    void Awake()
    {
        RegisterEvents();
    }
    private void RegisterEvents()
    {
        // The flag is only set if the success event fires after this Awake has subscribed.
        ConsoliAds.onConsoliAdsInitializationSuccess += onConsoliAdsInitialization;
    }

    void onConsoliAdsInitialization()
    {
        isPluginInitialized = true;
        Debug.Log("Plugins Initialized Successfully.....!!!");
    }
}
