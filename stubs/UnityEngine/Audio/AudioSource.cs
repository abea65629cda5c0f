// Stand-in for Unity's audio playback (AudioClip, AudioSource): nothing is heard; each play prints one line, [music] for Play (also when a source that plays on awake is enabled again) and [sound] for PlayOneShot.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public AudioMixerGroup outputAudioMixerGroup;
        public float volume = 1f;
        public bool playOnAwake = true;

        internal override void OnEnabledChanged()
        {
            if (enabled && playOnAwake)
            {
                Play();
            }
        }

        public void Play()
        {
            if (CanPlay(clip))
            {
                Host.Print("[music] " + clip.name);
            }
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (CanPlay(clip))
            {
                Host.Print("[sound] " + clip.name);
            }
        }

        private bool CanPlay(AudioClip played)
        {
            return enabled && gameObject.activeInHierarchy && played != null;
        }
    }
}
