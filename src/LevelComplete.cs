/*
 * Ends a level in success. GameLogic calls levelComplete after the last drop; it silences the
 * drone and music, plays the completion clip and stops the timer. It also saves the star count,
 * picks which result panel PanelManager shows, and unlocks the next level when this was the
 * furthest one reached.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CnControls;

public class LevelComplete : MonoBehaviour 
{
    UIReferences ui_reference;
    // Use this for initialization
    void Start()
    {
        ui_reference = this.gameObject.GetComponentInParent<UIReferences>();
    }
    
    public void levelComplete()
    {
        this.gameObject.GetComponentInParent<SoundReferences>().drone_source.enabled = false;
        // Saved per level under "stars" plus the level index, the key LevelSelection.starsSetting
        // reads. Each completion overwrites the earlier value.
        PlayerPrefs.SetInt("stars"+LevelSelection.current_level,TimeController.no_of_stars);
        
        if (PlayerPrefs.GetInt("AdsOn") == 1)
        {
        }

        PlayerPrefs.SetInt("AdsOn", 1);

        TimeController.start_timer = false;
        this.gameObject.GetComponentInParent<SoundReferences>().drone_source.mute = true;
        this.gameObject.GetComponentInParent<SoundReferences>().music_source.mute = true;
        this.gameObject.GetComponentInParent<SoundReferences>().sound_source.PlayOneShot
            (this.gameObject.GetComponentInParent<SoundReferences>().level_complete_sound);
        // Levels 2 and 6 show panel 6 until the rateUs button has saved rateUs as 1; that button
        // then moves on to panel 4. Level 9 shows panel 5, and every other level goes straight to
        // panel 4.
        if(LevelSelection.current_level == 2 || LevelSelection.current_level == 6)
        {
            if(PlayerPrefs.GetInt("rateUs") == 0)
            {
                ui_reference.panelManager.GetComponent<PanelManager>().activatingPanels(6);
            }
            else
            {
                ui_reference.panelManager.GetComponent<PanelManager>().activatingPanels(4);
            }
        }
        else if(LevelSelection.current_level == 9)
        {
            ui_reference.panelManager.GetComponent<PanelManager>().activatingPanels(5);
        }
        else
        {
            ui_reference.panelManager.GetComponent<PanelManager>().activatingPanels(4);
        }
        // playedLevels grows only when the finished level equals it. With playedLevels 3,
        // finishing level 3 saves 4, while replaying level 1 changes nothing.
        if(PlayerPrefs.GetInt("playedLevels") == LevelSelection.current_level)
        {
            PlayerPrefs.SetInt("playedLevels", PlayerPrefs.GetInt("playedLevels") + 1);
        }

    }
}
