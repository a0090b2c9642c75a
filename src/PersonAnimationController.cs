/*
 * Animates a customer walking up to the drone after a drop. GameLogic clears check; Update then
 * moves the customer toward the object tagged safe while hiding the gameplay controls. On arrival,
 * customerReached plays the fade, hides the customer and restores the camera and controls.
 */
using UnityEngine;

public class PersonAnimationController : MonoBehaviour 
{
    public bool check;
    public GameObject fade_in_out;
    public GameObject Cameras;
    public GameObject pause_btn;
    public GameObject camera_btn;
    public GameObject Controller1;
    public GameObject Controller2;
    public GameObject level_manager;
    private Animator anim;
    GameObject drone;
    // Use this for initialization
    void Start() 
    {
        // The drone is found once by its "safe" tag. Start sets check true, so the customer stays
        // still until GameLogic clears it.
        drone = GameObject.FindWithTag("safe");
        fade_in_out.SetActive(false);
        anim = gameObject.GetComponent<Animator>();
        check = true;   
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (!check)
        {
            anim.SetBool("walk", true);

            Cameras.GetComponent<CameraController>().activeCamera(4);
            pause_btn.SetActive(false);
            camera_btn.SetActive(false);
            Controller1.SetActive(false);
            Controller2.SetActive(false);
            // Lerp with t = Time.deltaTime covers that fraction of the remaining gap each frame,
            // so the approach slows as it closes; at 60 fps that is about 1.7% per frame.
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, drone.transform.position, 1 * Time.deltaTime);
            gameObject.transform.LookAt(drone.transform);

            // customerReached sets check back to true, which stops this branch, so arrival is
            // handled once.
            if(Vector3.Distance(gameObject.transform.position, drone.transform.position) <= 1f)
            {
                customerReached();
            }
        }

        
	}
    void customerReached()
    {

        check = true;
        anim.SetBool("walk", false);
        fade_in_out.SetActive(true);
        fade_in_out.gameObject.GetComponent<Animator>().enabled = true;
        // The customer disappears at 1.5 s, during the fade. The camera and controls come back at
        // 3 s, when deactivatePanel turns the fade overlay off.
        Invoke("deactivatePerson", 1.5f);
        Invoke("deactivatePanel", 3);
    }
    void deactivatePanel()
    {
        Cameras.GetComponent<CameraController>().activeCamera(CameraController.selected_camera);
        pause_btn.SetActive(true);
        camera_btn.SetActive(true);
        fade_in_out.SetActive(false);
        Controller1.SetActive(true);
        Controller2.SetActive(true);
    }
    void deactivatePerson()
    {
        gameObject.SetActive(false);
    }
}
