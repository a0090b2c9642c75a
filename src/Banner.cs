/*
 * Whenever the object is enabled, shows a banner ad or hides it, depending on isBanner.
 */
using UnityEngine;

public class Banner : MonoBehaviour {
    public bool isBanner;
    void OnEnable()
    {
       
            // Nothing happens until the plugin reports initialization or if ads were removed.
            if (PluginsInitialization.isPluginInitialized && !PluginsInitialization.isRemoveAds)
            {
                if (isBanner)
                {
                    ConsoliAds.Instance.ShowBanner(0);
                }
                else
                {
                    ConsoliAds.Instance.HideBanner();
                }
            }
    }
}
