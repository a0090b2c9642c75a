/*
 * Drives the game through scene loads and text commands, one fact per player-facing behaviour, and
 * checks what is shown, what is saved in PlayerPrefs, the scripts' static fields and the lines
 * printed to the console. Each test begins on the Splash scene with prefs and statics reset, so an
 * opening "wait 2" gets past the splash and StartLevel reaches a level's objective panel. Commands
 * run in the order given, and waits are often split just around a threshold so that a pair of
 * asserts pins the moment a delay ends.
 */
using System;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, in its order.</summary>
public class JobTests : Play
{
    /// <summary>
    /// Prefix of the line a store button prints; each test appends the suffix that one of the three
    /// buttons adds and searches the output for the whole text.
    /// </summary>
    const string Store = "open https://play.google.com/store/apps/details?id=com.example.studio.game.";

    [Fact]
    public void Splash_opens_the_main_menu_after_two_seconds()
    {
        // 1.9 s is just short of the two-second splash, and the extra 0.1 s reaches it.
        Do("wait 1.9");
        Assert.False(Shown("Menu"));
        Do("wait 0.1");
        Assert.True(Shown("Menu"));
    }

    [Fact]
    public void Consent_stays_until_ok_then_starts_the_ads_at_every_menu_start()
    {
        // The extra five seconds show that the consent panel does not close by itself, and the
        // privacy button only prints its open line.
        Do("wait 2", "wait 5", "Consent PrivacyPolicy");
        Assert.True(Shown("Consent"));
        Assert.Contains("open http://www.gamestudio.example/privacypolicy.html", Printed);
        Assert.DoesNotContain("ad initialize", Printed);
        Do("Consent Ok");
        Assert.False(Shown("Consent"));
        Assert.Equal(1, PlayerPrefs.GetInt("UserConsent"));
        Assert.True(PluginsInitialization.isPluginInitialized);
        // UserConsent is now 1, so the reloaded menu skips the panel but initializes the ads
        // again: one line from Ok plus one from this menu start gives two.
        Host.Load("MainMenu");
        Assert.False(Shown("Consent"));
        Assert.Equal(2, Count("ad initialize True"));
    }

    [Fact]
    public void Main_menu_switches_its_panels_opens_links_and_quits()
    {
        Do("wait 2", "Menu btnEvent setting");
        Assert.True(Shown("SettingsPanel"));
        Assert.False(Shown("MainPanel"));
        // Dismiss returns to the main panel before exit opens the exit panel.
        Do("Menu btnEvent dismiss", "Menu btnEvent exit");
        Assert.True(Shown("ExitPanel"));
        // Cross closes the exit panel, and buttons 1 to 3 each print a store line.
        Do("Menu btnEvent cross", "Menu btnEvent 1", "Menu btnEvent 2", "Menu btnEvent 3");
        Assert.True(Shown("MainPanel"));
        Assert.True(Shown("RemoveAds"));
        Assert.Contains(Store + "one", Printed);
        Assert.Contains(Store + "two", Printed);
        Assert.Contains(Store + "three", Printed);
        Do("Menu btnEvent close");
        Assert.True(Host.quit);
        // With RemoveAds set to 1, the reloaded menu hides its RemoveAds button.
        PlayerPrefs.SetInt("RemoveAds", 1);
        Host.Load("MainMenu");
        Do("Menu btnEvent play");
        Assert.False(Shown("RemoveAds"));
        Assert.True(Shown("Levels"));
    }

    [Fact]
    public void Sound_and_music_toggles_are_saved_and_restored_in_every_scene()
    {
        // After one toggle each, the sound pref reads 1 and the music is muted, so in these prefs
        // 1 means off.
        Do("wait 2", "Consent Ok", "Menu soundSetting", "Menu musicSetting", "Menu btnEvent setting");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal("music_off", Get<Image>("MusicIcon").sprite.name);
        Assert.True(Get<AudioSource>("Music").mute);
        // Toggles made while sound is off print no click sound.
        Assert.DoesNotContain("sound button", Printed);
        Do("Menu btnEvent play");
        Assert.True(Get<AudioSource>("Sound").mute);
        // The pause panel of the game scene restores both icons from the saved prefs.
        Do("Levels selectedLevel 0", "Levels btnEvents next", "wait 2", "Panels btnEvent pause");
        Assert.Equal("sound_off", Get<Image>("SoundIcon").sprite.name);
        Assert.True(Get<AudioSource>("Music").mute);
        Do("Panels soundSetting", "Panels musicSetting");
        // Toggling music in the game scene stores 0 and unmutes it; the click sound is printed
        // once in the whole test.
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.Equal("sound_on", Get<Image>("SoundIcon").sprite.name);
        Assert.False(Get<AudioSource>("Music").mute);
        Assert.Equal(1, Count("sound button"));
    }

    [Fact]
    public void Level_selection_shows_unlocked_levels_and_stars_and_records_the_choice()
    {
        // playedLevels 2 leaves levels 0, 1 and 2 open, so seven lock icons remain active.
        PlayerPrefs.SetInt("playedLevels", 2);
        PlayerPrefs.SetInt("stars0", 3);
        PlayerPrefs.SetInt("stars1", 1);
        Host.Load("LevelSelection");
        Do("wait 0.1");
        Assert.Equal(7, All("Lock").Count);
        // The first six stars belong to levels 0 and 1: three yellow for stars0 = 3, then one
        // yellow and two grey for stars1 = 1.
        Assert.Equal(new[] { "yellow_star", "yellow_star", "yellow_star", "yellow_star", "grey_star", "grey_star" },
            Array.ConvertAll(All("Star").GetRange(0, 6).ToArray(), star => star.GetComponent<Image>().sprite.name));
        Do("Levels lockedLevels");
        Assert.True(Shown("LockedMessage"));
        // Ok closes the locked message, and choosing level 2 stores it in the static
        // current_level.
        Do("Levels btnEvents ok", "Levels selectedLevel 2");
        Assert.False(Shown("LockedMessage"));
        Assert.Equal(2, LevelSelection.current_level);
        Do("Levels btnEvents back");
        Assert.True(Shown("Menu"));
        // Next on a freshly loaded selection leads to the Loading scene.
        Host.Load("LevelSelection");
        Do("Levels btnEvents next");
        Assert.True(Shown("Loading"));
    }

    [Fact]
    public void Loading_opens_the_game_after_two_seconds()
    {
        Host.Load("Loading");
        Do("wait 1.9");
        Assert.False(Shown("Game"));
        Do("wait 0.1");
        Assert.True(Shown("Game"));
    }

    [Fact]
    public void Level_starts_on_its_objective_with_the_first_delivery_shown()
    {
        // Level indexes start at 0, while the objective text counts from 1, so index 3 reads
        // "Level 4".
        StartLevel(3);
        Assert.Equal("Level 4: deliver every pizza before the time runs out", Get<Text>("Objective").text);
        Levels level = Get<LevelManager>("Game").levels[3];
        // The object tagged safe starts at the first pickup point, which itself stays inactive.
        Assert.Equal(level.pick_pizza[0].transform.position, GameObject.FindWithTag("safe").transform.position);
        Assert.False(level.pick_pizza[0].activeSelf);
        Assert.True(Shown("Customer1") && Shown("Drop1") && Shown("Pizza1"));
        Assert.Same(level.drop_pizza[0].transform, Get<bl_MiniMapItem>("MinimapArrow").Target);
        // No timer text is written while the objective panel is open.
        Do("wait 1");
        Assert.Null(Timer);
        Do("Panels btnEvent Objok", "wait 0.5");
        Assert.True(Shown("HUD"));
        // Half a second after Ok, level 3 reads 01:29, against 00:59 for level 0, so its time
        // limit is longer.
        Assert.Equal("01:29", Timer);
    }

    [Fact]
    public void Deliveries_below_level_6_in_both_forms_end_on_the_complete_panel()
    {
        // Level 0 uses the drop-only form: reaching Drop1 shows the next customer and drop point
        // at once.
        StartLevel(0);
        Do("Panels btnEvent Objok", "fly Drop1");
        Assert.True(Shown("Drop2") && Shown("Customer2"));
        // Eight seconds later the dialogue appears and the first pizza is replaced by the second.
        Do("wait 8");
        Assert.Equal("Now Fly to the next destination", Get<Text>("DialogueText").text);
        Assert.True(Shown("Pizza2"));
        Assert.False(Shown("Pizza1"));
        // Completion comes four seconds after the last drop: not at 3.9 s, but by 4.1 s.
        Do("fly Drop2", "wait 3.9");
        Assert.False(Shown("CompletePanel"));
        Do("wait 0.2");
        Assert.True(Shown("CompletePanel"));

        // Level 1 uses the pick-then-drop form: after Drop1, Drop2 stays hidden until Pick2 is
        // reached, and the controllers stay visible.
        Do("Panels btnEvent next", "wait 2", "Panels btnEvent Objok", "fly Drop1");
        Assert.True(Shown("Pick2") && Shown("Controller1") && Shown("Controller2"));
        Assert.False(Shown("Drop2"));
        Do("fly Pick2");
        Assert.True(Shown("Drop2"));
        Do("fly Drop2", "wait 4");
        Assert.True(Shown("CompletePanel"));
    }

    [Fact]
    public void Return_trip_from_level_6_goes_back_to_the_shop_before_completing()
    {
        StartLevel(6);
        // From level 6 a return leg follows the two drops: after the 7 s dialogue only the new
        // pickup is shown.
        Do("Panels btnEvent Objok", "fly Drop1", "wait 8", "fly Drop2", "wait 7");
        Assert.True(Shown("NewPick"));
        Assert.False(Shown("NewDrop"));
        Assert.Equal("Now get back to the shop and deliver more pizzas", Get<Text>("DialogueText").text);
        Do("fly NewPick");
        Assert.True(Shown("NewDrop") && Shown("Pizza2"));
        // Level 6 ends on the rate prompt rather than the complete panel.
        Do("fly NewDrop", "wait 4");
        Assert.True(Shown("RatePanel"));
    }

    [Fact]
    public void Customer_walks_to_the_drone_in_a_cutscene_then_the_chosen_camera_returns()
    {
        StartLevel(0);
        // One camera change before the drop selects Camera2; the cutscene then hides it, the HUD
        // buttons and both controllers.
        Do("Panels btnEvent Objok", "Cameras changeCamera", "fly Drop1");
        Assert.True(Shown("CustomerCamera"));
        Assert.False(Shown("Camera2") || Shown("PauseButton") || Shown("CameraButton") || Shown("Controller1") || Shown("Controller2"));
        while (!Shown("Fade")) Host.Frame();
        Assert.True(Get<Animator>("Fade").enabled);
        // Timeline from the fade: the customer is visible at 1.4 s, gone by 2.9 s, and everything
        // is restored by 3.1 s.
        Do("wait 1.4");
        Assert.True(Shown("Customer1"));
        Do("wait 0.2", "wait 1.3");
        Assert.False(Shown("Customer1") || Shown("Controller1"));
        Do("wait 0.2");
        Assert.True(Shown("Camera2") && Shown("PauseButton") && Shown("CameraButton") && Shown("Controller1") && Shown("Controller2"));
        Assert.False(Shown("Fade") || Shown("CustomerCamera"));
        // Three more presses from Camera2 wrap round to Camera1, and the camera left behind is
        // hidden.
        Do("Cameras changeCamera", "Cameras changeCamera", "Cameras changeCamera");
        Assert.True(Shown("Camera1"));
        Assert.False(Shown("Camera4"));
    }

    [Fact]
    public void Timer_counts_down_through_the_star_bands_to_the_time_up_offer()
    {
        StartLevel(0);
        Do("Panels btnEvent Objok", "wait 0.5");
        Assert.Equal("00:59", Get<Text>("Timer").text);
        Assert.True(Shown("ThreeStars"));
        // After 24.5 s level 0 reads 00:35 and has fallen into the two-star band.
        Do("wait 24");
        Assert.Equal("00:35", Get<Text>("Timer").text);
        Assert.True(Shown("TwoStars"));
        Assert.False(Shown("ThreeStars"));
        // By 42.5 s it has reached the one-star band, and the static no_of_stars follows it.
        Do("wait 18");
        Assert.True(Shown("OneStar"));
        Assert.Equal(1, TimeController.no_of_stars);
        // The time-up panel is shown at 61.5 s, and the fail sound is printed once.
        Do("wait 17", "wait 2");
        Assert.True(Shown("TimeUpPanel"));
        Assert.Equal(1, Count("sound level_fail"));
    }

    [Fact]
    public void Rewarded_video_on_time_up_restarts_the_timer_and_cross_opens_the_fail_panel()
    {
        StartLevel(0);
        // The rewarded video from the time-up panel prints shown 3, and half a second later the
        // timer is back to 00:59.
        Do("Panels btnEvent Objok", "wait 60", "Panels btnEvent rewardedVideo");
        Assert.Contains("ad rewarded video shown 3", Printed);
        Do("wait 0.5");
        Assert.True(Shown("HUD"));
        Assert.Equal("00:59", Get<Text>("Timer").text);
        // After a second time-up, cross leads to the fail panel within a second.
        Do("wait 60", "Panels btnEvent cross", "wait 1");
        Assert.True(Shown("FailPanel"));
        Assert.False(Shown("TimeUpPanel"));
    }

    [Fact]
    public void Crash_with_the_stick_off_centre_explodes_the_drone_and_fails_once()
    {
        StartLevel(1);
        // Flying to the building with the stick centred does no harm, and pushing the stick then
        // reaching Drop1 and Pick2 breaks nothing either.
        Do("Panels btnEvent Objok", "fly Building", "stick 1 0", "fly Drop1", "fly Pick2");
        Assert.True(Shown("Wing1") && Shown("Drop2"));
        Assert.DoesNotContain("sound blast", Printed);
        // Two building hits with the stick pushed print the blast twice, but the fail panel and
        // the fail sound come only once.
        Do("stick 1 0", "fly Building", "fly Building");
        Assert.False(Shown("Wing1"));
        Assert.Equal(GameObject.Find("Building").transform.position, GameObject.Find("Explosion").transform.position);
        Assert.Equal(2, Count("sound blast"));
        // The fail panel appears about a second after the crash: not at 0.9 s, but by 1.1 s.
        Do("wait 0.9");
        Assert.False(Shown("FailPanel"));
        Do("wait 0.2");
        Assert.True(Shown("FailPanel"));
        Assert.Equal(1, Count("sound level_fail"));
        // The explosion light is fading at this point and is gone one second later.
        Assert.InRange(Get<Light>("Explosion").intensity, 0.1f, 0.9f);
        Do("wait 1");
        Assert.False(Shown("Explosion"));
    }

    [Fact]
    public void Level_complete_saves_stars_unlocks_the_next_level_and_plays_it()
    {
        StartLevel(0);
        // At 25 s level 0 is in the two-star band, so completing now saves stars0 = 2 and raises
        // playedLevels from 0 to 1.
        Do("Panels btnEvent Objok", "wait 25");
        Get<LevelComplete>("Drone").levelComplete();
        Assert.True(Shown("CompletePanel"));
        Assert.Equal(2, PlayerPrefs.GetInt("stars0"));
        Assert.Equal(1, PlayerPrefs.GetInt("playedLevels"));
        Do("Panels btnEvent next", "wait 2");
        Assert.Equal("Level 2: deliver every pizza before the time runs out", Get<Text>("Objective").text);
    }

    [Fact]
    public void Pause_freezes_the_game_until_resumed_and_the_buttons_leave_the_level()
    {
        StartLevel(0);
        // While paused, ten seconds pass with timeScale 0: the timer stays at 00:59 and neither
        // the dialogue nor the fade starts.
        Do("Panels btnEvent Objok", "fly Drop1", "Panels btnEvent pause", "wait 10");
        Assert.True(Shown("PausePanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("00:59", Timer);
        Assert.False(Shown("Dialogue") || Shown("Fade"));
        // After resume, the remaining delay shows the dialogue.
        Do("Panels btnEvent resume", "wait 8");
        Assert.True(Shown("HUD") && Shown("Dialogue"));
        // Restart from the pause panel sets timeScale back to 1, and home from a later pause does
        // the same.
        Do("Panels btnEvent 1", "Panels btnEvent 2", "Panels btnEvent 3", "Panels btnEvent pause", "Panels btnEvent restart");
        Assert.Contains(Store + "one", Printed);
        Assert.Contains(Store + "two", Printed);
        Assert.Contains(Store + "three", Printed);
        Assert.Equal(1, Time.timeScale);
        Do("wait 2", "Panels btnEvent pause", "Panels btnEvent home");
        Assert.True(Shown("Menu"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Ads_show_once_initialized()
    {
        // Before consent, a rewarded video request prints no ad line, and consent alone shows no
        // banner.
        Do("wait 2", "RewardedVideo showRewardedVideo", "Consent Ok");
        Assert.DoesNotContain("ad banner", Printed);
        Assert.DoesNotContain("ad rewarded", Printed);
        // The next menu start shows the banner once, after which a rewarded video runs and sets
        // isRewarded.
        Host.Load("MainMenu");
        Assert.Equal(1, Count("ad banner 0"));
        Do("RewardedVideo showRewardedVideo");
        Assert.Contains("ad rewarded video shown 0", Printed);
        Assert.True(PluginsInitialization.isRewarded);
        Host.Load("FreeRide");
        // The crash-to-fail path together with the TestingAd button prints two interstitial lines.
        Do("Panels btnEvent Objok", "stick 1 0", "fly Building", "wait 2", "FailPanel TestingAd");
        Assert.Equal(2, Count("ad interstitial 0"));
    }

    [Fact]
    public void Camera_turns_toward_its_target_smoothly_or_at_once()
    {
        StartLevel(0);
        LookAtTargetController look = Get<LookAtTargetController>("Camera1");
        Quaternion aim = Quaternion.LookRotation(look.Target.position - look.transform.position);
        // The absolute dot product of the two quaternions: 1 when the camera already faces the
        // aim, lower the further it turns away.
        Func<float> near = () => Math.Abs(aim.x * look.transform.rotation.x + aim.y * look.transform.rotation.y + aim.z * look.transform.rotation.z + aim.w * look.transform.rotation.w);
        float before = near();
        Host.Frame();
        // With smoothing, one frame brings the camera at least 0.001 closer without reaching the
        // aim.
        Assert.InRange(near(), before + 0.001f, 0.9999f);
        look.smooth = false;
        // Without smoothing, a single frame snaps it to within 0.0001 of the aim.
        Host.Frame();
        Assert.InRange(near(), 0.9999f, 1.0001f);
    }
}
