using UnityEngine;

public class LookAtTargetController : MonoBehaviour
{
    public Transform Target;
    public bool smooth = true;
    public float damping = 6.0f;

    // Use this for initialization
    void Start()
    {

    }

    void LateUpdate()
    {

        if (Target != null)
        {
            // Smooth mode moves a Time.deltaTime * damping share of the remaining turn each frame,
            // about 0.1 at 60 fps.
            if (smooth)
            {
                Quaternion lookAtRotation = Quaternion.LookRotation(Target.position - transform.position);
                // Rotate us over time according to speed until we are in the required rotation  
                transform.rotation = Quaternion.Slerp(transform.rotation, lookAtRotation, Time.deltaTime * damping);
            }
            else
            {
                transform.LookAt(Target);
            }
        }
    }
}
