// Stand-in for UnityEngine's AnimationCurve and Keyframe, keys joined by straight lines (the Unity engine is not available here).
using System;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] sorted = new Keyframe[0];

        public AnimationCurve()
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get => (Keyframe[])sorted.Clone();
            set => sorted = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray();
        }

        public float Evaluate(float time)
        {
            if (sorted.Length == 0)
            {
                return 0f;
            }
            // The end values are held outside the keys; this stub has no preWrapMode or
            // postWrapMode, which in Unity can loop or ping-pong the curve instead.
            if (time <= sorted[0].time)
            {
                return sorted[0].value;
            }
            for (int i = 1; i < sorted.Length; i++)
            {
                Keyframe from = sorted[i - 1], to = sorted[i];
                if (time <= to.time)
                {
                    float span = to.time - from.time;
                    return span > 0f ? from.value + (to.value - from.value) * (time - from.time) / span : to.value;
                }
            }
            return sorted[sorted.Length - 1].value;
        }
    }
}
