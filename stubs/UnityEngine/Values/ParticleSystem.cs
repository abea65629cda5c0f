// Stand-in for UnityEngine's ParticleSystem: keeps its colours and whether it plays, draws nothing (the Unity engine is not available here).
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private MinMaxGradient startColor = new MinMaxGradient(Color.white, Color.white);
        private MinMaxGradient colorOverLifetimeColor = new MinMaxGradient(new Gradient());

        public bool isPlaying { get; private set; }

        public MainModule main => new MainModule(this);

        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public struct MainModule
        {
            private readonly ParticleSystem owner;

            internal MainModule(ParticleSystem owner)
            {
                this.owner = owner;
            }

            public MinMaxGradient startColor
            {
                get => owner.startColor;
                set => owner.startColor = value;
            }
        }

        public struct ColorOverLifetimeModule
        {
            private readonly ParticleSystem owner;

            internal ColorOverLifetimeModule(ParticleSystem owner)
            {
                this.owner = owner;
            }

            public MinMaxGradient color
            {
                get => owner.colorOverLifetimeColor;
                set => owner.colorOverLifetimeColor = value;
            }
        }

        [Serializable]
        public struct MinMaxGradient
        {
            public Color colorMin;
            public Color colorMax;
            public Gradient gradient;

            public MinMaxGradient(Color min, Color max)
            {
                colorMin = min;
                colorMax = max;
                gradient = new Gradient();
                gradient.SetKeys(
                    new[] { new GradientColorKey(min, 0f), new GradientColorKey(max, 1f) },
                    new[] { new GradientAlphaKey(min.a, 0f), new GradientAlphaKey(max.a, 1f) });
            }

            public MinMaxGradient(Gradient gradient)
            {
                colorMin = default;
                colorMax = default;
                this.gradient = gradient;
            }

            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
        }
    }
}
