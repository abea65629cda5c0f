// Stand-in for EasyTouch (a touch input library): the host reports a touch through FireTouchStart, which raises On_TouchStart.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public Vector2 position;
    }

    public static class EasyTouch
    {
        public delegate void On_TouchStartHandler(Gesture gesture);

        public static event On_TouchStartHandler On_TouchStart;

        private static bool enableUIDetection = true;

        public static void SetEnableUIDetection(bool enable)
        {
            enableUIDetection = enable;
        }

        public static void FireTouchStart(Vector2 position = default)
        {
            On_TouchStart?.Invoke(new Gesture { position = position });
        }
    }
}
