/*
 * Handles losing a level. blastSound plays the explosion clip and calls levelFail a second later,
 * and timeUp handles the countdown running out. Both paths silence the drone and music, play the
 * fail clip, stop TimeController's timer and switch the panel through PanelManager. The check flag
 * makes levelFail act only once; timeUp also sets it, so a later levelFail call does not replace
 * the time-up panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CnControls;

public class LevellFail : MonoBehaviour 
{
    /// <summary>
    /// Static flag that Start resets to false and the first levelFail sets to true.
    /// </summary>
    public static bool failed;
    public bool check;
    public GameObject reward_video;
    GamePlayReference game_play_reference;
    UIReferences ui_reference;
	// Use this for initialization
	void Start () 
    {
        game_play_reference = this.gameObject.GetComponentInParent<GamePlayReference>();
        ui_reference = this.gameObject.GetComponentInParent<UIReferences>();
        failed = false;
        check = false;
    }
    public void levelFail()
    {
        if (!check)
        {
            check = true;
            this.gameObject.GetComponentInParent<SoundReferences>().drone_source.enabled = false;
            failed = true;
            if (PlayerPrefs.GetInt("AdsOn") == 1)
            {
            }
            PlayerPrefs.SetInt("AdsOn", 1);

            this.gameObject.GetComponentInParent<SoundReferences>().drone_source.enabled = false;
            this.gameObject.GetComponentInParent<SoundReferences>().music_source.mute = true;
            this.gameObject.GetComponentInParent<SoundReferences>().sound_source.PlayOneShot
                (this.gameObject.GetComponentInParent<SoundReferences>().level_fail_sound);
            TimeController.start_timer = false;

            // Panel 3 is the panel that PanelManager's cross and ok buttons and RewardedVideo's
            // failure callbacks also show.
            ui_reference.panelManager.GetComponent<PanelManager>().activatingPanels(3);
        }
           
    }
    /// <summary>
    /// timeUp does not test check, so it acts on every call. Unlike levelFail, it resets both
    /// joysticks first and shows panel 2.
    /// </summary>
    public void timeUp()
    {
        this.gameObject.GetComponentInParent<SoundReferences>().drone_source.enabled = false;
        if (PlayerPrefs.GetInt("AdsOn") == 1)
        {
        }

        PlayerPrefs.SetInt("AdsOn", 1);
        game_play_reference.controller1.GetComponent<SimpleJoystick>().reset();
        game_play_reference.controller2.GetComponent<SimpleJoystick>().reset();

        this.gameObject.GetComponentInParent<SoundReferences>().drone_source.enabled = false;
        this.gameObject.GetComponentInParent<SoundReferences>().music_source.mute = true;
        this.gameObject.GetComponentInParent<SoundReferences>().sound_source.PlayOneShot
            (this.gameObject.GetComponentInParent<SoundReferences>().level_fail_sound);
        TimeController.start_timer = false;

        ui_reference.panelManager.GetComponent<PanelManager>().activatingPanels(2);
        check = true;
    }
    public void blastSound()
    {
        Debug.Log("In Blast Sound !!!");
        this.gameObject.GetComponentInParent<SoundReferences>().sound_source.PlayOneShot
                       (this.gameObject.GetComponentInParent<SoundReferences>().blast_sound);
        // The one-second delay lets the blast clip start before levelFail's fail clip and panel
        // arrive.
        Invoke("levelFail", 1f);
    }
}
