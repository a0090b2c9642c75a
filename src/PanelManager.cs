/*
 * Runs the in-game panels and buttons. Start sets the objective text for
 * LevelSelection.current_level, applies the saved audio settings and shows panel 0. btnEvent maps
 * button names to panel switches, pausing through Time.timeScale, scene loads and the rewarded-ad
 * request. LevelComplete, LevellFail and RewardedVideo call activatingPanels to show their own
 * panels. Audio sources are fetched from a SoundReferences in the parents on each use, so this
 * object must sit under one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PanelManager : MonoBehaviour 
{
    public GameObject[] panels;
    public string[] objectives;
    public Sprite[] music_on_off;
    public Sprite[] sound_on_off;
    public Image music_image;
    public Image sound_image;
    public GameObject[] btnRemoveAds;
    // Use this for initialization
    void Start () 
    {
        // objectives is indexed by level number, so it needs an entry for every level that can be
        // selected.
        this.gameObject.GetComponentInParent<GamePlayReference>().objective_text.text = objectives[LevelSelection.current_level];
        settings();
        activatingPanels(0);
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Checked every frame, so the remove-ads buttons disappear as soon as the flag turns true
        // during play.
        if (PluginsInitialization.isRemoveAds)
        {
            for (int a = 0; a < btnRemoveAds.Length; a++)
            {
                btnRemoveAds[a].SetActive(false);
            }
        }
	}
    public void btnEvent(string name)
    {
        this.gameObject.GetComponentInParent<SoundReferences>().sound_source.PlayOneShot
            (this.gameObject.GetComponentInParent<SoundReferences>().button_sound);
        if (name == "pause")
        {
            if (PlayerPrefs.GetInt("AdsOn") == 1)
            {
                Debug.Log("In Ads on !!!");
            }
            this.gameObject.GetComponentInParent<SoundReferences>().drone_source.enabled = false;
            activatingPanels(7);
            // Time.timeScale 0 freezes scaled time, including physics, WaitForSeconds and Invoke
            // delays, until resume sets it back to 1. restart and home reset it too, because
            // timeScale is global and stays in force after a scene load.
            Time.timeScale = 0;
        }
        else if(name == "Objok")
        {
            activatingPanels(1);
            // Objok switches from the objective panel to panel 1 and starts TimeController's
            // countdown.
            TimeController.start_timer = true;
        }
        else if(name =="restart")
        {
            this.gameObject.GetComponentInParent<SoundReferences>().drone_source.enabled = true;
            Time.timeScale = 1;
            SceneManager.LoadScene("Loading");
        }
        else if(name =="home")
        {
            this.gameObject.GetComponentInParent<SoundReferences>().drone_source.enabled = true;
            Time.timeScale = 1;
            SceneManager.LoadScene("MainMenu");

        }
        else if(name == "cross")
        {
            activatingPanels(3);
        }
        else if(name == "rateUs")
        {
            // Saving rateUs as 1 stops LevelComplete from showing panel 6 after levels 2 and 6.
            // dismiss goes to panel 4 without saving it.
            PlayerPrefs.SetInt("rateUs", 1);
            activatingPanels(4);
        }
        else if(name == "dismiss")
        {
            activatingPanels(4);
        }
        else if(name == "rewardedVideo")
        {
            rewardedVideoFunctionality();
        }
        else if(name == "resume")
        {
            this.gameObject.GetComponentInParent<SoundReferences>().drone_source.enabled = true;
            Time.timeScale = 1;
            activatingPanels(1);
        }
        else if(name == "next")
        {
            this.gameObject.GetComponentInParent<SoundReferences>().drone_source.enabled = true;
            // next raises the static level index and reloads through the Loading scene, so
            // GameLogic.Start picks up the following level.
            LevelSelection.current_level++;
            SceneManager.LoadScene("Loading");
        }
        else if(name == "1")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.studio.game.one");
        }
        else if(name == "2")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.studio.game.two");
        }
        else if(name == "3")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.studio.game.three");
        }
        else if(name== "ok")
        {
            activatingPanels(3);
        }
        
    }
    /// <summary>
    /// Shows only panel val and hides all the others; an out-of-range val hides every panel.
    /// </summary>
    public void activatingPanels(int val)
    {
        for(int a = 0; a < panels.Length; a++)
        {
            if(a==val)
            {
                panels[a].SetActive(true);
            }
            else
            {
                panels[a].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same 0/1 toggle as in MainMenuController, but it works on the SoundReferences sources and
    /// plays the click first. sound_on_off is indexed with the new value.
    /// </summary>
    public void soundSetting()
    {
        this.gameObject.GetComponentInParent<SoundReferences>().sound_source.PlayOneShot
            (this.gameObject.GetComponentInParent<SoundReferences>().button_sound);
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
            sound_image.sprite = sound_on_off[PlayerPrefs.GetInt("sound")];
            this.gameObject.GetComponentInParent<SoundReferences>().sound_source.mute = true;
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            sound_image.sprite = sound_on_off[PlayerPrefs.GetInt("sound")];
            this.gameObject.GetComponentInParent<SoundReferences>().sound_source.mute = false;
        }
    }
    public void musicSetting()
    {
        this.gameObject.GetComponentInParent<SoundReferences>().sound_source.PlayOneShot
            (this.gameObject.GetComponentInParent<SoundReferences>().button_sound);
        if (PlayerPrefs.GetInt("music") == 0)
        {
            PlayerPrefs.SetInt("music", 1);
            music_image.sprite = music_on_off[PlayerPrefs.GetInt("music")];
            this.gameObject.GetComponentInParent<SoundReferences>().music_source.mute = true;
        }
        else
        {
            PlayerPrefs.SetInt("music", 0);
            music_image.sprite = music_on_off[PlayerPrefs.GetInt("music")];
            this.gameObject.GetComponentInParent<SoundReferences>().music_source.mute = false;
        }
    }
    /// <summary>
    /// Unlike the menu version, the sound setting here also mutes or unmutes the drone's engine
    /// source.
    /// </summary>
    void settings()
    {
        if (PlayerPrefs.GetInt("music") == 0)
        {
            music_image.sprite = music_on_off[PlayerPrefs.GetInt("music")];
            this.gameObject.GetComponentInParent<SoundReferences>().music_source.mute = false;
        }
        else
        {
            music_image.sprite = music_on_off[PlayerPrefs.GetInt("music")];
            this.gameObject.GetComponentInParent<SoundReferences>().music_source.mute = true;
        }
        if (PlayerPrefs.GetInt("sound") == 0)
        {

            sound_image.sprite = sound_on_off[PlayerPrefs.GetInt("sound")];
            this.gameObject.GetComponentInParent<SoundReferences>().sound_source.mute = false;
            this.gameObject.GetComponentInParent<SoundReferences>().drone_source.mute = false;
        }
        else
        {
            sound_image.sprite = sound_on_off[PlayerPrefs.GetInt("sound")];
            this.gameObject.GetComponentInParent<SoundReferences>().sound_source.mute = true;
            this.gameObject.GetComponentInParent<SoundReferences>().drone_source.mute = true;
        }
    }
    public void rewardedVideoFunctionality()
    {
        // When the plugin is initialized, this shows rewarded video 3, the same value
        // RewardedVideo loads. It also clears isRewarded so that
        // RewardedVideo.onRewardedVideoComplete accepts one completion.
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.ShowRewardedVideo(3);
            PluginsInitialization.isRewarded = false;
        }
        // The drone is silenced and the music muted whether or not a video was shown.
        this.gameObject.GetComponentInParent<SoundReferences>().drone_source.enabled = false;
        this.gameObject.GetComponentInParent<SoundReferences>().music_source.mute = true;
    }
}
