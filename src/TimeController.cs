/*
 * Counts a level's time limit down each frame while the shared static start_timer flag is set,
 * shows it as mm:ss on a parent GamePlayReference, and calls timeUp on a LevellFail component when
 * it runs out. Each frame it also picks one star image from the remaining share of the limit and
 * sets the static no_of_stars for other code to read. Start leaves the timer stopped, so
 * startTimerAgain must be called to load the level's limit and begin counting.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeController : MonoBehaviour {

    float minutes;
    float seconds;
    float actual_time;
    public float timer;
    public static bool start_timer;
    public static int no_of_stars;
    LevelManager level_manager;

    void Start () {
        level_manager = gameObject.GetComponentInParent<LevelManager> ();
        start_timer = false;
        actual_time = level_manager.levels [GameLogic.level].timer;
    }

    void Update () {

        if (start_timer) {
            // The text shows the value from before this frame's decrement; for example, timer
            // 125.7 truncates to 125, giving minutes 2 and seconds 5, shown as "02:05".
            minutes = Mathf.Floor ((int)timer / 60);
            seconds = (int)timer % 60;
            timer = timer - Time.deltaTime;
            gameObject.GetComponentInParent<GamePlayReference> ().timer_text.text = minutes.ToString ("00") + ":" + seconds.ToString ("00");

        }
        // The cast truncates, so any timer from just above -1 to just below 1 counts as time up;
        // it is checked only while the timer runs.
        if (start_timer && (int)timer == 0) {
            gameObject.GetComponent<LevellFail> ().timeUp ();
            start_timer = false;
            no_of_stars = 0;

        }

        //index 2 is three stars ,1 2 stars and let it be zero no_of_stars are only for level logic

        if (timer < actual_time / 100 * 100 && timer > (actual_time / 100) * 60) {

            // With a 100-second limit, this branch runs while more than 60 and under 100 seconds
            // remain, 30 to 60 selects index 1, and 10 to 30 selects index 0.
            settingStars (2);
            no_of_stars = 3;

        }

        if (timer < (actual_time / 100) * 60 && timer > (actual_time / 100) * 30) {

            settingStars (1);
            no_of_stars = 2;

        }

        if (timer < (actual_time / 100) * 30 && timer > (actual_time / 100) * 10) {

            settingStars (0);
            no_of_stars = 1;

        }

    }

    /// <summary>
    /// Turns on only the entry at index val in both game_stars and level_stars and turns the rest
    /// off, so level_stars needs at least as many entries as game_stars.
    /// </summary>
    void settingStars (int val) {

        for (int a = 0; a < gameObject.GetComponentInParent<GamePlayReference> ().game_stars.Length; a++) {

            if (a == val) {


                gameObject.GetComponentInParent<GamePlayReference> ().game_stars [a].SetActive (true);
                gameObject.GetComponentInParent<GamePlayReference> ().level_stars [a].SetActive (true);

            } else {
                gameObject.GetComponentInParent<GamePlayReference> ().game_stars [a].SetActive (false);
                gameObject.GetComponentInParent<GamePlayReference> ().level_stars [a].SetActive (false);

            }
        }



    }

    /// <summary>
    /// Reloads the limit for the current GameLogic.level, so it also restarts a running countdown.
    /// </summary>
    public void startTimerAgain () {
        start_timer = true;
        actual_time = level_manager.levels [GameLogic.level].timer;
        timer = actual_time;



    }

}
