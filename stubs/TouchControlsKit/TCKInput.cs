// Stand-in for the touch controls library's TCKInput: an axis reads what the host's touch wheel set.
using System.Collections.Generic;

namespace TouchControlsKit
{
    public static class TCKInput
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string controllerName, string axisName) => axes.TryGetValue(controllerName + "/" + axisName, out float v) ? v : 0f;

        /// <summary>Stand-in only: a finger on the touch controller.</summary>
        public static void SetAxis(string controllerName, string axisName, float value) => axes[controllerName + "/" + axisName] = value;
    }
}
