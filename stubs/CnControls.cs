// Stand-in for the CnControls touch joystick plug-in: the axes that the on-screen sticks drive.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The value of the axis, 0 when no stick holds it.</summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public class SimpleJoystick : MonoBehaviour
    {
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";

        /// <summary>Lets go of the stick.</summary>
        public void reset() => Hold(0, 0);

        /// <summary>The host's touch: the stick held at x, y.</summary>
        public void Hold(float x, float y)
        {
            CnInputManager.axes[HorizontalAxisName] = x;
            CnInputManager.axes[VerticalAxisName] = y;
        }
    }
}
