/*
 * Shows an interstitial ad at index, once the plugin has initialized and ads are not removed. It
 * does this automatically on enable and again when TestingAd is called.
 */
using UnityEngine;

public class ShowAds : MonoBehaviour
{
    public int index;

    void OnEnable()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            if (!PluginsInitialization.isRemoveAds)
            {
               
                    ConsoliAds.Instance.ShowInterstitial(index);
            }
        }
    }

    /// <summary>
    /// Runs the same checks as OnEnable, with log lines that trace whether the ad call is reached.
    /// </summary>
    public void TestingAd()
    {
        Debug.Log("222222222222222222222222222222222222222222222222222");
        if (PluginsInitialization.isPluginInitialized)
        {
            if (!PluginsInitialization.isRemoveAds)
            {
                Debug.Log("11111111111111111111111111111111");
                ConsoliAds.Instance.ShowInterstitial(index);
            }
        }
    }
}
