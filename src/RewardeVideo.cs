/*
 * On enable, preloads a rewarded video for index. It shows the video on request and sets the
 * shared isRewarded flag when the ad completes.
 */
using UnityEngine;

public class RewardeVideo : MonoBehaviour
{
    public int index;
    void OnEnable()
    {

        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.LoadRewarded(index);
        }

        // This subscribes even before initialization. OnDisable removes the handler so that a
        // disabled object stops reacting to completions.
        ConsoliAds.onRewardedVideoAdCompletedEvent += GiveReward;

    }

    public void showRewardedVideo()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.ShowRewardedVideo(index);
            // Cleared when the video is shown, so a later completion sets it for this viewing.
            PluginsInitialization.isRewarded = false;
        }
    }
    public void GiveReward()
    {
        if (!PluginsInitialization.isRewarded)
        {
            PluginsInitialization.isRewarded = true;

        }

    }
    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= GiveReward;
    }
}
