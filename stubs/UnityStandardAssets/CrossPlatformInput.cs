// Stand-in for Unity's Standard Assets: CrossPlatformInputManager holds the axes that the scene's
// on-screen joysticks and buttons (the host's part) set. The other namespaces are only named in usings.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}

namespace UnityStandardAssets.Cameras
{
}

namespace UnityStandardAssets.Vehicles.Car
{
}
