/*
 * Runs the level-select screen. Start hides lock overlays up to the furthest unlocked level,
 * colours the earned stars and applies the saved mute settings. Buttons call selectedLevel to set
 * the static current_level that later scenes read, and btnEvents loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour 
{
    public GameObject[] lock_levels;
    public GameObject[] unlock_levels;
    public GameObject[] stars;
    public GameObject[] panels;
    public Sprite       yellow_star;
    /// <summary>
    /// Static, so it keeps its value across scene loads. GameLogic, PanelManager and LevelComplete
    /// read it, and PanelManager's next button increments it.
    /// </summary>
    public static int current_level;
    public AudioSource sound_source;
    public AudioSource music_source;
    public AudioClip button_sound;
    Image[] stars_image;
    int                 i;
    int k;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("AdsOn") == 1)
        {
        }
        unlockLevels();
        starsSetting();
        musicSoundSettings();
    }
    public void btnEvents(string name)
    {
        sound_source.PlayOneShot(button_sound);
        if (name == "back")
        {
            SceneManager.LoadScene("MainMenu");
        }
        else if (name == "next")
        {
            SceneManager.LoadScene("Loading");
        }
        else if (name == "ok")
        {
            // ok returns to panel 0; lockedLevels opens panel 1.
            activatingPanel(0);
        }
    }
    public void lockedLevels()
    {
        sound_source.PlayOneShot(button_sound);
        activatingPanel(1);
    }
    public void selectedLevel(int val)
    {
        sound_source.PlayOneShot(button_sound);
        current_level = val;
    }
    void starsSetting()
    {
        // For each level's star group, the saved count under "stars" plus the index turns that
        // many child Images yellow, in child order. Example: a saved 2 colours the first two and
        // leaves the rest as placed in the scene.
        for(int a =0; a < stars.Length; a++)
        {
            k = 0;
            i = PlayerPrefs.GetInt("stars" + a);
            stars_image = stars[a].GetComponentsInChildren<Image>();
            while(i > 0)
            {
                stars_image[k].sprite = yellow_star;
                i--;k++;
            }
        }
    }
    void activatingPanel(int val)
    {
        for (int a = 0; a < panels.Length; a++)
        {
            if (a == val)
            {
                panels[a].SetActive(true);
            }
            else
            {
                panels[a].SetActive(false);
            }
        }
    }

    void unlockLevels()
    {
        // Indexes 0 through playedLevels inclusive are unlocked, capped at the array length. With
        // nothing saved, playedLevels reads 0 and only the first level is unlocked.
        for(int a =0; a <= PlayerPrefs.GetInt("playedLevels") && a < lock_levels.Length; a++)
        {
            lock_levels[a].SetActive(false);
        }
    }
    /// <summary>
    /// Only the saved values 0 (unmuted) and 1 (muted) change a source. Any other value leaves the
    /// mute state as set in the scene.
    /// </summary>
    void musicSoundSettings()
    {
        if (PlayerPrefs.GetInt("music")==0)
        {
            music_source.mute = false;
        }
        if (PlayerPrefs.GetInt("music") == 1)
        {
            music_source.mute = true;
        }
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            sound_source.mute = false;
        }
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            sound_source.mute = true;
        }
    }
}
