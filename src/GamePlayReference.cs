/*
 * Holds inspector-set scene references. GameLogic, LevellFail and PanelManager find it with
 * GetComponentInParent and use its joysticks, fade overlay, dialogue, objective text and minimap
 * target.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayReference : MonoBehaviour 
{
    public GameObject[] wings;
    public GameObject explosion_particles;
    public GameObject target_point;
    public GameObject control_panel;
    public GameObject controller1;
    public GameObject controller2;
    public GameObject fade_in_out;
    public GameObject dialogue_appear;
    public Text timer_text;
    public Text objective_text;
    public Text dialogue_text;
    public GameObject[] level_stars;
    public GameObject[] game_stars;
}
