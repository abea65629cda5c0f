// Stand-in for UnityEngine's ParticleSystem: keeps its colour over lifetime, draws nothing (the Unity engine is not available here).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private MinMaxGradient colorOverLifetimeColor = new MinMaxGradient(new Gradient());

        public MainModule main => new MainModule();

        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

        public void Play()
        {
        }

        public struct MainModule
        {
            public MinMaxGradient startColor
            {
                // Drops the value; Unity keeps it as the start colour.
                set { }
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

        public struct MinMaxGradient
        {
            public Gradient gradient;

            /// <summary>
            /// Drops both colours and leaves gradient null; Unity keeps them for TwoColors mode.
            /// </summary>
            public MinMaxGradient(Color min, Color max) : this(null)
            {
            }

            public MinMaxGradient(Gradient gradient)
            {
                this.gradient = gradient;
            }

            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
        }
    }
}
