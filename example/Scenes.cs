// The host's part: the objects that each scene holds, built in code with the game's own scripts and
// their fields set as the Inspector would. Art and sound are blank placeholders: named sprites and clips.
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The build settings: each scene under the name that the scripts load.</summary>
    public static void Register()
    {
        // Each key is the name the scripts pass to SceneManager.LoadScene. Host.Load looks the
        // builder up by it, so a misspelt name fails at load time.
        Host.Scenes["Splash"] = Splash;
        Host.Scenes["MainMenu"] = MainMenu;
        Host.Scenes["LevelSelection"] = LevelList;
        Host.Scenes["Loading"] = () => Obj("Loading").AddComponent<Loading>();
        Host.Scenes["FreeRide"] = FreeRide;
    }

    /// <summary>
    /// While Host.building is set, SetActive and AddComponent send no messages. Host.Load wakes the
    /// objects only after the builder returns, so fields assigned after AddComponent are already in
    /// place when Awake, OnEnable and Start run. A null parent makes a root object, and active
    /// false keeps the object and its subtree asleep.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Sprites carry nothing but a name, which is what show prints in brackets. Index 0 is the
    /// first name given: on, then off.
    /// </summary>
    static Sprite[] Art(params string[] names) => names.Select(n => new Sprite { name = n }).ToArray();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Each AudioSource gets its own child object, named after its role, so it can be found by
    /// name.
    /// </summary>
    static AudioSource Source(string name, GameObject parent) => Obj(name, parent).AddComponent<AudioSource>();

    static Image Icon(string name, GameObject parent, Sprite sprite = null)
    {
        Image image = Obj(name, parent).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    static Text Label(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    static void Splash()
    {
        Obj("Splash").AddComponent<SplashScreen>();
        Obj("Plugins").AddComponent<PluginsInitialization>();
    }

    static void MainMenu()
    {
        Obj("Consent").AddComponent<UserConsent>();
        GameObject root = Obj("Menu");
        MainMenuController menu = root.AddComponent<MainMenuController>();
        // Index 0, the main panel, starts shown. Settings (1) and exit (2) start hidden, together
        // with the music and sound icons placed under settings below.
        menu.panels = new[] { Obj("MainPanel", root), Obj("SettingsPanel", root, false), Obj("ExitPanel", root, false) };
        // The Banner is set up before its Awake runs, since the scene is still being built.
        Obj("Banner", menu.panels[0]).AddComponent<Banner>().isBanner = true;
        menu.remove_ad = Obj("RemoveAds", menu.panels[0]);
        Obj("RewardedVideo", menu.panels[0]).AddComponent<RewardeVideo>();
        menu.music_on_off = Art("music_on", "music_off");
        menu.sound_on_off = Art("sound_on", "sound_off");
        menu.music_image = Icon("MusicIcon", menu.panels[1]);
        menu.sound_image = Icon("SoundIcon", menu.panels[1]);
        menu.music_source = Source("Music", root);
        menu.sound_source = Source("Sound", root);
        menu.button_sound = Clip("button");
    }

    static void LevelList()
    {
        GameObject root = Obj("Levels");
        LevelSelection selection = root.AddComponent<LevelSelection>();
        selection.panels = new[] { Obj("LevelList", root), Obj("LockedMessage", root, false) };
        // Ten buttons, Level1 to Level10, under LevelList. lock_levels[i] and stars[i] are
        // children of unlock_levels[i], so the three arrays line up by index.
        selection.unlock_levels = Enumerable.Range(1, 10).Select(n => Obj("Level" + n, selection.panels[0])).ToArray();
        selection.lock_levels = selection.unlock_levels.Select(level => Obj("Lock", level)).ToArray();
        selection.stars = selection.unlock_levels.Select(level => Obj("Stars", level)).ToArray();
        Sprite grey_star = Art("grey_star")[0];
        foreach (GameObject stars in selection.stars)
            for (int a = 0; a < 3; a++) Icon("Star", stars, grey_star);
        selection.yellow_star = Art("yellow_star")[0];
        selection.music_source = Source("Music", root);
        selection.sound_source = Source("Sound", root);
        selection.button_sound = Clip("button");
        Obj("Banner", root).AddComponent<Banner>().isBanner = true;
    }

    /// <summary>
    /// The Game root carries the four reference scripts. Scripts on children reach them through
    /// GetComponentInParent. The explosion controller on Body, for example, walks up through Drone
    /// to Game.
    /// </summary>
    static void FreeRide()
    {
        GameObject root = Obj("Game");
        LevelManager level_manager = root.AddComponent<LevelManager>();
        GamePlayReference reference = root.AddComponent<GamePlayReference>();
        SoundReferences sounds = root.AddComponent<SoundReferences>();
        UIReferences ui = root.AddComponent<UIReferences>();
        sounds.sound_source = Source("Sound", root);
        sounds.music_source = Source("Music", root);
        sounds.drone_source = Source("DroneSound", root);
        sounds.level_complete_sound = Clip("level_complete");
        sounds.level_fail_sound = Clip("level_fail");
        sounds.button_sound = Clip("button");
        sounds.blast_sound = Clip("blast");

        // The "safe" tag is what the fly command finds the drone by. It also makes the drone the
        // only active object with that tag.
        GameObject drone = Obj("Drone", root, tag: "safe");
        drone.AddComponent<GameLogic>();
        drone.AddComponent<TimeController>();
        LevellFail level_fail = drone.AddComponent<LevellFail>();
        drone.AddComponent<LevelComplete>();
        reference.wings = Enumerable.Range(1, 4).Select(n => Obj("Wing" + n, drone)).ToArray();
        Obj("Body", drone).AddComponent<DroneExplosionController>();
        // The explosion is a sibling of the drone, not its child, and starts hidden.
        // DroneExplosionController moves it to the drone's position before showing it.
        GameObject explosion = reference.explosion_particles = Obj("Explosion", root, false);
        explosion.AddComponent<DestroyEffect>();
        // The light component is created on the same object and handed straight to csLightControl.
        explosion.AddComponent<csLightControl>()._lihgt = explosion.AddComponent<Light>();
        reference.target_point = Obj("MinimapArrow", root);
        reference.target_point.AddComponent<bl_MiniMapItem>();
        reference.control_panel = Obj("Controls", root);
        // Both sticks hang under Controls, so hiding control_panel also hides Controller1 from
        // Find. The stick and fly commands then report hidden controls.
        reference.controller1 = Obj("Controller1", reference.control_panel);
        reference.controller1.AddComponent<SimpleJoystick>();
        reference.controller2 = Obj("Controller2", reference.control_panel);
        // The right stick writes the Turn and Lift axes. Controller1 keeps the default Horizontal
        // and Vertical, which are the axes the stick command sets.
        SimpleJoystick right_stick = reference.controller2.AddComponent<SimpleJoystick>();
        right_stick.HorizontalAxisName = "Turn";
        right_stick.VerticalAxisName = "Lift";

        GameObject cameras = Obj("Cameras", root);
        CameraController camera_controller = cameras.AddComponent<CameraController>();
        // The index order matters: CameraController.changeCamera cycles 0 to 3, leaving
        // CustomerCamera at 4. Only Camera1 is placed and made to follow the drone.
        camera_controller.cameras = new[] { "Camera1", "Camera2", "Camera3", "Camera4", "CustomerCamera" }.Select(n => Obj(n, cameras)).ToArray();
        camera_controller.cameras[0].transform.position = new Vector3(0, 20, -30);
        camera_controller.cameras[0].AddComponent<LookAtTargetController>().Target = drone.transform;

        GameObject panel_manager = ui.panelManager = Obj("Panels", root);
        PanelManager panels = panel_manager.AddComponent<PanelManager>();
        // The indices used below are 0 Objective, 1 HUD, 2 TimeUp, 3 Fail, 4 Complete and 7 Pause.
        // Every panel starts inactive.
        GameObject[] panel = panels.panels = new[] { "ObjectivePanel", "HUD", "TimeUpPanel", "FailPanel", "CompletePanel", "FinalPanel", "RatePanel", "PausePanel" }
            .Select(n => Obj(n, panel_manager, false)).ToArray();
        // One objective per level, index 0 for Level 1. For example, objectives[2] reads "Level 3:
        // deliver every pizza before the time runs out".
        panels.objectives = Enumerable.Range(1, 10).Select(n => "Level " + n + ": deliver every pizza before the time runs out").ToArray();
        reference.objective_text = Label("Objective", panel[0]);
        GameObject pause_btn = Obj("PauseButton", panel[1]);
        GameObject camera_btn = Obj("CameraButton", panel[1]);
        reference.timer_text = Label("Timer", panel[1]);
        reference.game_stars = new[] { "OneStar", "TwoStars", "ThreeStars" }.Select(n => Obj(n, panel[1], false)).ToArray();
        // The star names repeat under HUD and CompletePanel. GameObject.Find returns whichever
        // active match was created first.
        reference.level_stars = new[] { "OneStar", "TwoStars", "ThreeStars" }.Select(n => Obj(n, panel[4], false)).ToArray();
        level_fail.reward_video = panel[2];
        // The rewarded video on the time-up panel is given the drone, which carries
        // TimeController.
        panel[2].AddComponent<RewardedVideo>().time_manager = drone;
        panel[3].AddComponent<ShowAds>();
        panel[4].AddComponent<ShowAds>();
        // One remove-ads button sits on the HUD and one on the pause panel. They share a name, so
        // Find picks the first active one.
        panels.btnRemoveAds = new[] { Obj("RemoveAds", panel[1]), Obj("RemoveAds", panel[7]) };
        panels.music_on_off = Art("music_on", "music_off");
        panels.sound_on_off = Art("sound_on", "sound_off");
        panels.music_image = Icon("MusicIcon", panel[7]);
        panels.sound_image = Icon("SoundIcon", panel[7]);

        reference.fade_in_out = Obj("Fade", root);
        reference.fade_in_out.AddComponent<Animator>();
        reference.dialogue_appear = Obj("Dialogue", root, false);
        reference.dialogue_text = Label("DialogueText", reference.dialogue_appear);
        GameObject ui_game = Obj("UI", root);
        ui_game.AddComponent<UIGameController>().EngineForceView = Label("EngineForce", ui_game);
        Obj("Building", root).transform.position = new Vector3(0, 0, 50);

        // Levels 1 to 6 alternate the customer chain (one pick point) and the pick list (two pick
        // points); levels 7 to 10 add the return trip to new_pick_point and new_drop_point.
        level_manager.levels = new Levels[10];
        for (int l = 0; l < 10; l++)
        {
            GameObject level = Obj("Level" + (l + 1), root);
            // Each level is shifted 100 units along x. For l = 2 (Level3), Pick1 lands at (200, 0,
            // 0) and Drop2 at (240, 0, 0).
            Vector3 at = new Vector3(100 * l, 0, 0);
            // Points start inactive with the given tag and sit under the level object, offset from
            // the level's origin.
            GameObject Point(string name, float x, float z, string tag) => Place(Obj(name, level, false, tag), at + new Vector3(x, 0, z));
            GameObject Customer(string name, GameObject near)
            {
                // A customer stands 5 units along z from the point it is given and starts hidden.
                // Its fields point at the shared scene objects, not per-level ones.
                GameObject person = Place(Obj(name, level, false), near.transform.position + new Vector3(0, 0, 5));
                person.AddComponent<Animator>();
                PersonAnimationController walk = person.AddComponent<PersonAnimationController>();
                walk.fade_in_out = reference.fade_in_out;
                walk.Cameras = cameras;
                walk.pause_btn = pause_btn;
                walk.camera_btn = camera_btn;
                walk.Controller1 = reference.controller1;
                walk.Controller2 = reference.controller2;
                walk.level_manager = root;
                return person;
            }
            // The timer grows 10 per level: Level1 gets 60, and Level10 gets 60 + 10 × 9 = 150.
            Levels data = level_manager.levels[l] = new Levels { timer = 60 + 10 * l };
            data.pick_pizza = new[] { Point("Pick1", 0, 0, "Pick") };
            data.drop_pizza = new[] { Point("Drop1", 20, 0, "Finish"), Point("Drop2", 40, 0, "Finish") };
            data.no_of_pizza = new[] { Obj("Pizza1", level, false), Obj("Pizza2", level, false) };
            // l >= 6 is Level7 to Level10. Their third customer waits at new_drop_point.
            if (l >= 6)
            {
                data.new_pick_point = Point("NewPick", 0, 20, "Pick");
                data.new_drop_point = Point("NewDrop", 60, 0, "Finish");
                data.customers = new[] { Customer("Customer1", data.drop_pizza[0]), Customer("Customer2", data.drop_pizza[1]), Customer("Customer3", data.new_drop_point) };
            }
            else if (l % 2 == 1)
            {
                data.pick_pizza = new[] { data.pick_pizza[0], Point("Pick2", 20, 20, "Pick") };
                data.customers = new[] { Customer("Customer1", data.drop_pizza[1]) };
            }
            else
            {
                data.customers = new[] { Customer("Customer1", data.drop_pizza[0]), Customer("Customer2", data.drop_pizza[1]) };
            }
        }
    }

    /// <summary>
    /// Returns the same object, so placing can be chained onto creation.
    /// </summary>
    static GameObject Place(GameObject o, Vector3 position)
    {
        o.transform.position = position;
        return o;
    }
}
