// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject): the Unity engine is not available here, so objects live in the Host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Gives the bare name, whereas Unity's ToString adds the type in brackets after it.
        /// </summary>
        public override string ToString() => name;

        public static Object Instantiate(Object original) => Instantiate(original, null);

        public static Object Instantiate(Object original, Transform parent)
        {
            if (original is GameObject go)
            {
                return Prefabs.Instantiate(go, parent);
            }
            if (original is Component c)
            {
                var copy = Prefabs.Instantiate(c.gameObject, parent);
                return copy.GetComponent(c.GetType());
            }
            // Anything that is neither a GameObject nor a Component, a ScriptableObject for
            // example, throws here, while Unity's Instantiate clones any Object.
            throw new NotSupportedException("Instantiate of " + original?.GetType().Name);
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Host.Destroy(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                // Marks the root of whatever object is given; Unity only accepts a root
                // GameObject, or a component on one, and warns otherwise.
                go.transform.root.gameObject.sceneData = SceneManager.DontDestroyScene;
            }
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    if (this is MonoBehaviour mb)
                    {
                        Host.Refresh(mb);
                    }
                    OnEnabledChanged();
                }
            }
        }

        internal virtual void OnEnabledChanged()
        {
        }

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool onEnabled;
        internal bool started;
        internal bool registered;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(routine, this);

        public void StopAllCoroutines() => Host.StopRoutines(this);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isTemplate;
        internal Scene.Data sceneData;

        /// <summary>
        /// Any string is accepted as a tag, while Unity throws when a tag that is not defined is
        /// set.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject gameObject => this;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false, false)
        {
        }

        internal GameObject(string name, bool rect, bool template)
        {
            this.name = name;
            isTemplate = template;
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (!template)
            {
                sceneData = SceneManager.Building ?? SceneManager.ActiveData;
                Host.objects.Add(this);
            }
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Scene scene => new Scene(transform.root.gameObject.sceneData);

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                Host.Refresh(this);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = AddSilently(type);
            Host.Register(component);
            return component;
        }

        internal Component AddSilently(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!type.IsInstanceOfType(transform))
                {
                    var rect = new RectTransform { gameObject = this, localPosition = transform.localPosition };
                    rect.Attach(transform.parent);
                    transform.Attach(null);
                    components[0] = transform = rect;
                }
                return transform;
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform)
            {
                Collect(child.gameObject, found, includeInactive);
            }
        }

        public static GameObject Find(string path)
        {
            var parts = path.Split('/');
            foreach (var go in Host.LiveObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (parts.Length == 1 && go.name == path)
                {
                    return go;
                }
                if (parts.Length > 1 && go.transform.parent == null && go.name == parts[0])
                {
                    var child = go.transform.Find(string.Join("/", parts.Skip(1)));
                    if (child != null && child.gameObject.activeInHierarchy)
                    {
                        return child.gameObject;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.LiveObjects().FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultExecutionOrder : Attribute
    {
        public int order;

        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }
    }
}
