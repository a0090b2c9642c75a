// Stand-in for the ConsoliAds ad SDK: it shows no ad, and prints one line a call. Initialization
// succeeds at once; a rewarded video that is shown reports its completion on a later frame.
using System;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public static event Action onConsoliAdsInitializationSuccess;
    public static event Action onRewardedVideoAdCompletedEvent;

    public void initialize(bool userConsent)
    {
        Console.WriteLine("ad initialize " + userConsent);
        onConsoliAdsInitializationSuccess?.Invoke();
    }

    public void ShowBanner(int index) => Console.WriteLine("ad banner " + index);

    public void HideBanner() => Console.WriteLine("ad banner hidden");

    public void ShowInterstitial(int index) => Console.WriteLine("ad interstitial " + index);

    public void LoadRewarded(int index) => Console.WriteLine("ad rewarded video loaded " + index);

    public void ShowRewardedVideo(int index)
    {
        Console.WriteLine("ad rewarded video shown " + index);
        Host.Later(() => onRewardedVideoAdCompletedEvent?.Invoke());
    }
}
