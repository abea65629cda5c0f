// Stand-in for EasyTouch (a touch input library): the host reports a touch through FireTouchStart, which raises On_TouchStart.
namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
    }

    public static class EasyTouch
    {
        public delegate void On_TouchStartHandler(Gesture gesture);

        public static event On_TouchStartHandler On_TouchStart;

        public static void SetEnableUIDetection(bool enable)
        {
        }

        public static void FireTouchStart()
        {
            On_TouchStart?.Invoke(new Gesture());
        }
    }
}
