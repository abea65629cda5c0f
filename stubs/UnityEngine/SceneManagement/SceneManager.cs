// Stand-in for UnityEngine.SceneManagement: scenes are not written here; the host registers what
// each scene places, and a load runs at the start of the next frame, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal sealed class Data
        {
            public string name;
        }

        private readonly Data data;

        internal Scene(Data data)
        {
            this.data = data;
        }

        public string name => data?.name;

        public GameObject[] GetRootGameObjects()
        {
            var own = data;
            return Host.LiveObjects().Where(o => o.transform.parent == null && o.sceneData == own).ToArray();
        }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> registered = new Dictionary<string, Action>();
        private static readonly List<(string, LoadSceneMode)> pending = new List<(string, LoadSceneMode)>();
        internal static readonly Scene.Data DontDestroyScene = new Scene.Data { name = "DontDestroyOnLoad" };
        internal static Scene.Data Building;
        internal static Scene.Data ActiveData;

        public static void Register(string name, Action build) => registered[name] = build;

        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!registered.ContainsKey(name))
            {
                throw new ArgumentException("Scene not registered: " + name);
            }
            pending.Add((name, mode));
        }

        internal static void LoadPending()
        {
            while (pending.Count > 0)
            {
                var (name, mode) = pending[0];
                pending.RemoveAt(0);
                if (mode == LoadSceneMode.Single)
                {
                    foreach (var go in Host.LiveObjects().Where(o => o.transform.parent == null && o.sceneData != DontDestroyScene))
                    {
                        Host.DestroyNow(go);
                    }
                }
                var scene = new Scene.Data { name = name };
                if (mode == LoadSceneMode.Single)
                {
                    ActiveData = scene;
                }
                Building = scene;
                Host.BeginBatch();
                try
                {
                    registered[name]();
                }
                finally
                {
                    Building = null;
                    Host.EndBatch();
                }
            }
        }
    }
}
