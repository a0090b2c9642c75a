/*
 * Waits Delay seconds, then fades the light's intensity by Down per second and clamps it at zero.
 */
using UnityEngine;

public class csLightControl : MonoBehaviour
{
    public Light _lihgt;
    private float _time;
    public float Delay = 0.5f, Down = 1f;
    void Update()
    {
        // _time never resets, so after the delay the fade runs every frame.
        _time += Time.deltaTime;
        if (_time > Delay)
        {
            if (_lihgt.intensity > 0)
            {
                _lihgt.intensity -= Time.deltaTime * Down;
            }
            if (_lihgt.intensity <= 0)
            {
                _lihgt.intensity = 0;
            }
        }
        
    }
}
