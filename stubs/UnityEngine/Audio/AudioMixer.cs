// Stand-in for Unity's audio mixer (UnityEngine.Audio): placeholders by name; a snapshot transition prints one line.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }

    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach)
        {
            Host.Print("[sound] snapshot " + name);
        }
    }
}
