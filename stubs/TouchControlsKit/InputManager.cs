// Stand-in for Touch Controls Kit's InputManager (a touch device is not rebuilt): an axis reads the
// value that the host set for it, else 0.
using System.Collections.Generic;

namespace TouchControlsKit
{
    public static class InputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string controllerName, string axisName)
        {
            return axes.TryGetValue(controllerName + "/" + axisName, out float value) ? value : 0f;
        }

        public static void SetAxis(string controllerName, string axisName, float value)
        {
            axes[controllerName + "/" + axisName] = value;
        }
    }
}
