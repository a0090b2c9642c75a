/*
 * Drives the main menu. Start hides the remove-ads button once RemoveAds is saved as 1, shows
 * panel 0 and applies the saved music and sound settings. btnEvent maps button names to panel
 * switches, scene loads, quitting and opening links. soundSetting and musicSetting flip the saved
 * values. Mute state is stored in PlayerPrefs as 0 for on and 1 for muted, under the same keys
 * that LevelSelection and PanelManager read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour 
{
    public GameObject[] panels;
    public GameObject remove_ad;
    public Sprite[] music_on_off;
    public Sprite[] sound_on_off;
    public Image music_image;
    public Image sound_image;
    public AudioSource music_source;
    public AudioSource sound_source;
    public AudioClip button_sound;

    void Awake()
    {
        if (PlayerPrefs.GetInt("AdsOn") == 1)
        {
        }
    }

	// Use this for initialization
	void Start () 
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            remove_ad.SetActive(false);
        }
        if (PlayerPrefs.GetInt("AdsOn") == 1)
        {
        }
        activatingPanel(0);
        settings();
	}

    public void btnEvent(string name)
    {
        // Each button passes its own name, and every name plays the click. setting opens panel 1,
        // exit opens panel 2, dismiss and cross return to panel 0, play loads LevelSelection, and
        // close quits the application.
        sound_source.PlayOneShot(button_sound);
        if(name == "setting")
        {
            activatingPanel(1);
        }
        else if(name =="exit")
        {
            if (PlayerPrefs.GetInt("AdsOn") == 1)
            {
            }
            activatingPanel(2);
        }
        else if(name == "rateUs")
        {
        }
        else if(name =="play")
        {
            SceneManager.LoadScene("LevelSelection");
        }
        else if(name == "dismiss")
        {
            activatingPanel(0);
        }
        else if(name == "cross")
        {
            activatingPanel(0);
        }
        else if(name == "close")
        {
            Application.Quit();
        }
        else if(name == "moreApps")
        {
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
    }
    /// <summary>
    /// Flips the saved sound value between 0 and 1 and indexes sound_on_off with the new value, so
    /// the array needs entries at 0 (on) and 1 (muted). Example: a saved 0 becomes 1, which shows
    /// sprite 1 and mutes the source.
    /// </summary>
    public void soundSetting()
    {
        if(PlayerPrefs.GetInt("sound")==0)
        {
            PlayerPrefs.SetInt("sound",1);
            sound_image.sprite = sound_on_off[PlayerPrefs.GetInt("sound")];
            sound_source.mute = true;
        }
        else
        {
            PlayerPrefs.SetInt("sound",0);
            sound_image.sprite = sound_on_off[PlayerPrefs.GetInt("sound")];
            sound_source.mute = false;
        }
    }
    /// <summary>
    /// Same toggle for music, using music_on_off and the music source.
    /// </summary>
    public void musicSetting()
    {
        if (PlayerPrefs.GetInt("music") == 0)
        {
            PlayerPrefs.SetInt("music", 1);
            music_image.sprite = music_on_off[PlayerPrefs.GetInt("music")];
            music_source.mute = true;
        }
        else
        {
            PlayerPrefs.SetInt("music", 0);
            music_image.sprite = music_on_off[PlayerPrefs.GetInt("music")];
            music_source.mute = false;
        }
    }
    /// <summary>
    /// Shows only panel val and hides all the others; an out-of-range val hides every panel.
    /// </summary>
    void activatingPanel(int val)
    {
        for(int a =0; a < panels.Length; a++)
        {
            if(a == val)
            {
                panels[a].SetActive(true);
            }
            else
            {
                panels[a].SetActive(false);
            }
        }
    }
    void settings()
    {
        // Any nonzero saved value mutes, but the sprite index is the raw value, so only 0 and 1
        // map to sprites.
        if(PlayerPrefs.GetInt("music")==0)
        {
            music_image.sprite = music_on_off[PlayerPrefs.GetInt("music")];
            music_source.mute = false;
        }
        else
        {
            music_image.sprite = music_on_off[PlayerPrefs.GetInt("music")];
            music_source.mute = true;
        }
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            
            sound_image.sprite = sound_on_off[PlayerPrefs.GetInt("sound")];
            sound_source.mute = false;
        }
        else
        {
            sound_image.sprite = sound_on_off[PlayerPrefs.GetInt("sound")];
            sound_source.mute = true;
        }
    }
}
