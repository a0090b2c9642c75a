/*
 * Runs the drone's delivery sequence for the selected level. Start reads the level index, finds
 * LevelManager and GamePlayReference on this object or its parents, and sets up the first drop
 * with the drone placed on the first pick point. OnCollisionEnter then moves through the stages on
 * each contact tagged Finish or Pick, using pick_points, customer_point and pizzas as indexes into
 * the level's arrays. At each handoff it clears the customer's check flag to start that customer's
 * walk-up, and Invoke calls and coroutines update pizza icons and dialogue afterwards. When no
 * stages remain, levelCompleteScenario hands over to LevelComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CnControls;

public class GameLogic : MonoBehaviour 
{
    public GameObject collisionObject;
    LevelManager level_manager;
    GamePlayReference game_play_reference;
    bl_MiniMapItem minimap;    
    /// <summary>
    /// Stage index shared by pick_pizza and drop_pizza. Each Finish contact increments it, so after
    /// the drop at index k the next pick or drop point uses k+1.
    /// </summary>
    private int pick_points;
    private int drop_points;
    /// <summary>
    /// Index into no_of_pizza of the pizza icon being shown. deactivatePizza and
    /// deactivatePizzaAgain move it forward, and a Pick in levels 6 and up moves it back by one.
    /// </summary>
    private int pizzas;
    /// <summary>
    /// Index into customers of the customer being served. It advances at each handoff that reveals
    /// a further customer.
    /// </summary>
    private int customer_point;
    /// <summary>
    /// Static copy of LevelSelection.current_level, taken in Start and used as the index into
    /// level_manager.levels.
    /// </summary>
    public static int level;
    /// <summary>
    /// Used only in levels 6 and up. It is set at each handoff that has a further drop point and
    /// cleared once the shop return is set up. While it is set, the Finish after the last drop
    /// point sends the drone back to new_pick_point instead of ending the level.
    /// </summary>
    private bool return_to_shop;
    private bool check1;

    private void Awake()
    {

    }
	// Use this for initialization
	void Start () 
    {
        level = LevelSelection.current_level;
        pick_points = 0;
        pizzas = 0;
        customer_point = 0;
        return_to_shop = false;
        // Both components are looked up on this object or its parents, so the drone must sit under
        // the objects that carry LevelManager and GamePlayReference. levelIntializer uses both and
        // minimap, so it must run after these lookups.
        level_manager = this.gameObject.GetComponentInParent<LevelManager>();
        game_play_reference = this.gameObject.GetComponentInParent<GamePlayReference>();
        game_play_reference.fade_in_out.GetComponent<Animator>().enabled = false;
        game_play_reference.fade_in_out.SetActive(false);
        minimap = game_play_reference.target_point.GetComponent<bl_MiniMapItem>();
        levelIntializer();
	}
    void levelIntializer()
    {
        GetComponent<TimeController>().timer = level_manager.levels[LevelSelection.current_level].timer;
        level_manager.levels[level].customers[customer_point].SetActive(true);
        level_manager.levels[level].drop_pizza[0].SetActive(true);
        level_manager.levels[level].no_of_pizza[0].SetActive(true);
        // The drone starts on pick_pizza[0] and that point is hidden, so the first pizza counts as
        // already collected. Only drop_pizza[0] and the first pizza icon are shown, and the
        // minimap points at that drop.
        this.gameObject.transform.position = level_manager.levels[level].pick_pizza[0].transform.position;
        level_manager.levels[level].pick_pizza[0].SetActive(false);
        minimap.Target = level_manager.levels[level].drop_pizza[0].transform;
    }
    void OnCollisionEnter(Collision other)
    {
        // Touching anything other than a Pick or Finish object while the horizontal joystick axis
        // is off centre blows up the drone. With the axis at zero, such contacts are ignored here.
        if(CnInputManager.GetAxis("Horizontal")!=0 && other.gameObject.tag != "Pick" && other.gameObject.tag != "Finish")
        {
            this.gameObject.GetComponentInChildren<DroneExplosionController>().explode();
        }        
        // A Finish contact completes one drop. The joysticks are reset and hidden, the drop point
        // just reached is hidden, and pick_points moves on to the next stage. Where the joysticks
        // reappear depends on the branch taken below.
        if(other.gameObject.tag == "Finish")
        {
            game_play_reference.controller1.GetComponent<SimpleJoystick>().reset();
            game_play_reference.controller2.GetComponent<SimpleJoystick>().reset();
			game_play_reference.controller1.SetActive(false);
            game_play_reference.controller2.SetActive(false);

            // Once pick_points has run past drop_pizza, which happens after the shop return in
            // levels 6 and up, the point reached is new_drop_point.
            if (level_manager.levels[level].drop_pizza.Length > pick_points)
            {
                level_manager.levels[level].drop_pizza[pick_points].SetActive(false);
            }
            else
            {
                level_manager.levels[level].new_drop_point.SetActive(false);
            }
			pick_points++;
			// Levels below 6 alternate between pick and drop points. Example with pick_pizza of
			// length 1 and drop_pizza of length 2: the first Finish makes pick_points 1; there is
			// no pick point 1 but there is a drop point 1, so customer 0 walks up and customer 1
			// appears with drop point 1. The second Finish makes pick_points 2; neither point
			// exists, so the level completes.
			if(level < 6)
			{
				// Another pick point exists at the new index, so the drone must fetch a pizza
				// first. The Pick branch reveals the matching drop point.
				if(level_manager.levels[level].pick_pizza.Length > pick_points)
				{
					level_manager.levels[level].pick_pizza[pick_points].SetActive(true);
					minimap.Target = level_manager.levels[level].pick_pizza[pick_points].transform;
					// No customer cutscene brings the joysticks back here, so they come back at once.
					game_play_reference.controller1.SetActive(true);
					game_play_reference.controller2.SetActive(true);
				}

				else if(level_manager.levels[level].drop_pizza.Length > pick_points)
				{
					// There is no pick point but there is another drop point. The customer just
					// reached starts walking (check false), the next customer and drop point
					// appear, the pizza icon advances after 3 s, and the dialogue appears after 6
					// s.
					level_manager.levels[level].customers[customer_point].GetComponent<PersonAnimationController>().check = false;
					customer_point++;
					StartCoroutine("deactivatePizza");
					level_manager.levels[level].customers[customer_point].SetActive(true);
					level_manager.levels[level].drop_pizza[pick_points].SetActive(true);
					Invoke("dialogueAppear",6);
					minimap.Target = level_manager.levels[level].drop_pizza[pick_points].transform;
				}
				else
				{
					// Last drop. The bound check keeps customer_point inside customers before
					// starting that customer's walk-up, and levelCompleteScenario waits 4 s before
					// reporting completion.
					if(customer_point < level_manager.levels[level].customers.Length)
					{
						level_manager.levels[level].customers[customer_point].GetComponent<PersonAnimationController>().check = false;
						Invoke("deactivatePizza",3);
					}

					StartCoroutine("levelCompleteScenario");

				}
			}
			else if(level >= 6)
			{ 
				if(level_manager.levels[level].drop_pizza.Length > pick_points)
				{
					level_manager.levels[level].customers[customer_point].GetComponent<PersonAnimationController>().check = false;
					customer_point++;
					StartCoroutine("deactivatePizza");
					level_manager.levels[level].customers[customer_point].SetActive(true);
					level_manager.levels[level].drop_pizza[pick_points].SetActive(true);
					Invoke("dialogueAppear",6);
					minimap.Target = level_manager.levels[level].drop_pizza[pick_points].transform;
					return_to_shop = true;
				}
				else if(return_to_shop)
				{
					// The drop points are used up but the shop return is still pending. The
					// customer walk-up runs, deactivatePizzaAgain hides the icon and advances
					// pizzas after 3 s without showing a next icon, the second dialogue appears
					// after 6 s, and new_pick_point becomes the target. Clearing return_to_shop
					// sends the next Finish to the completion branch.
					level_manager.levels[level].customers[customer_point].GetComponent<PersonAnimationController>().check = false;
					customer_point++;
					Invoke("deactivatePizzaAgain",3);
					level_manager.levels[level].customers[customer_point].SetActive(true);

					Invoke("secondDialogueAppear",6);
					level_manager.levels[level].new_pick_point.SetActive(true);
					minimap.Target = level_manager.levels[level].new_pick_point.transform;
					return_to_shop = false;
				}
				else
				{
					// Last stage. The walk-up starts only if customer_point is in range. The
					// coroutine moves pizzas on at 3 s, before levelCompleteScenario checks it at
					// 4 s.
					if(customer_point < level_manager.levels[level].customers.Length)
					{
						level_manager.levels[level].customers[customer_point].GetComponent<PersonAnimationController>().check = false;
						StartCoroutine("deactivatePizza");
					}
					StartCoroutine("levelCompleteScenario");

				}
			}

        }
        // A Pick contact loads the next pizza. Below level 6 it uses pick_points as already
        // advanced by the preceding Finish, so the pick point it hides and the drop point it shows
        // share one index.
        if (other.gameObject.tag == "Pick")
        {
            game_play_reference.controller1.GetComponent<SimpleJoystick>().reset();
            game_play_reference.controller2.GetComponent<SimpleJoystick>().reset();
            if(level < 6)
            {
                level_manager.levels[level].pick_pizza[pick_points].SetActive(false);
                level_manager.levels[level].no_of_pizza[pizzas].SetActive(true);
                level_manager.levels[level].drop_pizza[pick_points].SetActive(true);
                minimap.Target = level_manager.levels[level].drop_pizza[pick_points].transform;
            }
            else
            {
                    // In levels 6 and up this is the shop return. pizzas steps back by one, so the
                    // icon that deactivatePizzaAgain hid is shown again, and the drone is sent to
                    // new_drop_point.
                    level_manager.levels[level].new_pick_point.SetActive(false);
                    level_manager.levels[level].new_drop_point.SetActive(true);
                    pizzas--;
                    level_manager.levels[level].no_of_pizza[pizzas].SetActive(true);
                    minimap.Target = level_manager.levels[level].new_drop_point.transform;
            }
            
        }
        
    }
	/// <summary>
	/// Waits 4 s, hides the current pizza icon if pizzas still indexes one, then reports completion
	/// through the LevelComplete on this object. The bound check covers the case where an earlier
	/// step has already moved pizzas past the last icon.
	/// </summary>
	IEnumerator levelCompleteScenario()
	{
		yield return new WaitForSeconds(4);
		if(pizzas < level_manager.levels[level].no_of_pizza.Length)
		{
			level_manager.levels[level].no_of_pizza[pizzas].SetActive(false);
		}
		this.gameObject.GetComponent<LevelComplete>().levelComplete();
	}
    void dialogueDisappear()
    {
        game_play_reference.dialogue_appear.SetActive(false);
        check1 = false;
    }
    /// <summary>
    /// Invoked 6 s after a handoff, after deactivatePizza's 3 s step has advanced pizzas, so the
    /// icon it shows belongs to the next pizza. The dialogue hides itself 10 s later through
    /// dialogueDisappear.
    /// </summary>
    void dialogueAppear()
    {
        level_manager.levels[level].no_of_pizza[pizzas].SetActive(true);
        game_play_reference.dialogue_text.text = "Now Fly to the next destination";
        game_play_reference.dialogue_appear.SetActive(true);
        Invoke("dialogueDisappear", 10f);
    }
    /// <summary>
    /// Shows the prompt to return to the shop and hides it after 10 s, in the same way as
    /// dialogueAppear.
    /// </summary>
    void secondDialogueAppear()
    {
        game_play_reference.dialogue_text.text = "Now get back to the shop and deliver more pizzas";
        game_play_reference.dialogue_appear.SetActive(true);
        Invoke("dialogueDisappear",10f);
    }
    /// <summary>
    /// After 3 s this hides the current icon, advances pizzas, and shows the next icon only if one
    /// exists. Example with three icons and pizzas at 2: icon 2 is hidden, pizzas becomes 3, and
    /// nothing more is shown.
    /// </summary>
    IEnumerator deactivatePizza()
    {
        yield return new WaitForSeconds(3);
        level_manager.levels[level].no_of_pizza[pizzas].SetActive(false);
        pizzas++;
        if (pizzas < level_manager.levels[level].no_of_pizza.Length)
        {
            level_manager.levels[level].no_of_pizza[pizzas].SetActive(true);
        }
    }
    /// <summary>
    /// Like deactivatePizza, but with no wait of its own and without showing a next icon. The Pick
    /// for the shop return shows the icon again by stepping pizzas back.
    /// </summary>
    void deactivatePizzaAgain()
    {
        level_manager.levels[level].no_of_pizza[pizzas].SetActive(false);
        pizzas++;
    }
}
