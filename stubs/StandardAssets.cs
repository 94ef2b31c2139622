// Stand-in for the standard assets the game uses: the first-person controller, the cross-platform
// input manager and two camera image effects.
// A plain stand-in: the controller does not move the player and the effects draw nothing; the
// input manager returns axis values that a host or test sets.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public bool m_UseHeadBob = true;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
        /// <summary>Sets the value GetAxis returns for an axis, as a virtual stick would.</summary>
        public static void SetAxis(string name, float value) { axes[name] = value; }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour { }
    public class BloomOptimized : MonoBehaviour { }
}
