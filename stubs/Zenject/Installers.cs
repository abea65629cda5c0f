// Stand-in for Zenject (dependency injection for Unity), building with ActivatorUtilities.
using UnityEngine;

namespace Zenject
{
    public class MonoInstaller : MonoBehaviour
    {
        internal DiContainer container;

        protected DiContainer Container => container;

        public virtual void InstallBindings()
        {
        }
    }

    public class ScriptableObjectInstaller : ScriptableObject
    {
        internal DiContainer container;

        protected DiContainer Container => container;

        public virtual void InstallBindings()
        {
        }
    }

    public class ScriptableObjectInstaller<TDerived> : ScriptableObjectInstaller
        where TDerived : ScriptableObjectInstaller<TDerived>
    {
    }
}
