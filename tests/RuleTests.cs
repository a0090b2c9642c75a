/*
 * Checks the branches that the job tests rely on, calling levelComplete directly instead of flying
 * a whole delivery. Setting the static LevelSelection.current_level between calls changes which
 * level the next completion counts as, without loading another level.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : Play
{
    static void Complete() => Get<LevelComplete>("Drone").levelComplete();

    [Fact]
    public void Complete_panel_depends_on_the_level_and_the_rate_prompt_asks_until_answered()
    {
        // Level 9 ends on the final panel.
        StartLevel(9);
        Complete();
        Assert.True(Shown("FinalPanel"));
        // For level 2 the rate prompt appears on every completion until it is answered: dismiss
        // leaves rateUs at 0, while rateUs stores 1 and later completions go straight to the
        // complete panel.
        LevelSelection.current_level = 2;
        Do("Panels btnEvent restart", "wait 2");
        Complete();
        Assert.True(Shown("RatePanel"));
        Do("Panels btnEvent dismiss");
        Assert.True(Shown("CompletePanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("rateUs"));
        Complete();
        Do("Panels btnEvent rateUs");
        Assert.True(Shown("CompletePanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("rateUs"));
        Do("Panels btnEvent restart", "wait 2");
        Complete();
        Assert.True(Shown("CompletePanel"));
    }

    [Fact]
    public void Next_level_is_unlocked_only_when_the_furthest_level_is_beaten()
    {
        // playedLevels 3: completing level 0 leaves it at 3, completing level 3 raises it to 4,
        // and completing level 3 again does not raise it further.
        PlayerPrefs.SetInt("playedLevels", 3);
        StartLevel(0);
        Complete();
        Assert.Equal(3, PlayerPrefs.GetInt("playedLevels"));
        LevelSelection.current_level = 3;
        Complete();
        Complete();
        Assert.Equal(4, PlayerPrefs.GetInt("playedLevels"));
    }

    [Fact]
    public void Banner_and_interstitials_wait_for_the_ads_and_stop_once_ads_are_removed()
    {
        // Without consent, FreeRide prints no ad line at all.
        Host.Load("FreeRide");
        Do("Panels btnEvent Objok", "stick 1 0", "fly Building", "wait 2", "FailPanel TestingAd");
        Assert.True(Shown("FailPanel"));
        Assert.DoesNotContain("ad ", Printed);
        // With RemoveAds set, a full run through consent prints no banner or interstitial and
        // hides the RemoveAds button.
        PlayerPrefs.SetInt("RemoveAds", 1);
        Host.Load("Splash");
        StartLevel(0);
        Assert.DoesNotContain("ad banner", Printed);
        Do("Panels btnEvent Objok");
        Assert.False(Shown("RemoveAds"));
        Do("stick 1 0", "fly Building", "wait 2", "FailPanel TestingAd");
        Assert.True(Shown("FailPanel"));
        Assert.DoesNotContain("ad interstitial", Printed);
    }
}
