// Stand-in for Zenject (dependency injection for Unity), building with ActivatorUtilities.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    [DefaultExecutionOrder(-9999)]
    public class SceneContext : MonoBehaviour
    {
        private static readonly List<SceneContext> live = new List<SceneContext>();

        public List<MonoInstaller> Installers = new List<MonoInstaller>();
        public List<ScriptableObjectInstaller> ScriptableObjectInstallers = new List<ScriptableObjectInstaller>();

        private List<ITickable> tickables = new List<ITickable>();

        public DiContainer Container { get; private set; }

        internal static DiContainer Latest => live.LastOrDefault(c => c != null)?.Container;

        private void Awake()
        {
            // Parents to the newest live SceneContext, unlike Zenject, where a scene's parent is
            // the project context unless parent contract names are set.
            Container = new DiContainer(Latest);
            live.Add(this);
            foreach (var installer in Installers)
            {
                installer.container = Container;
                installer.InstallBindings();
            }
            foreach (var installer in ScriptableObjectInstallers)
            {
                installer.container = Container;
                installer.InstallBindings();
            }
            Container.ResolveNonLazy();
            foreach (var root in gameObject.scene.GetRootGameObjects())
            {
                foreach (var behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    if (!(behaviour is MonoInstaller) && !(behaviour is SceneContext))
                    {
                        Container.Inject(behaviour);
                    }
                }
            }
        }

        private void Start()
        {
            foreach (var initializable in Container.ResolveAll<IInitializable>())
            {
                initializable.Initialize();
            }
            tickables = Container.ResolveAll<ITickable>();
        }

        private void Update()
        {
            foreach (var tickable in tickables)
            {
                tickable.Tick();
            }
        }

        private void OnDestroy()
        {
            live.Remove(this);
        }
    }

    [DefaultExecutionOrder(-9000)]
    public class ZenAutoInjecter : MonoBehaviour
    {
        private void Awake()
        {
            // Uses the newest live context, unlike Zenject, which by default looks up the object's
            // own hierarchy and scene.
            var container = SceneContext.Latest ?? throw new InvalidOperationException("Zenject: no SceneContext is live");
            foreach (var behaviour in GetComponentsInChildren<MonoBehaviour>(true))
            {
                container.Inject(behaviour);
            }
        }
    }
}
