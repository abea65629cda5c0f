// Stand-in for UnityEngine.Events: listeners added in code and the persistent calls that the
// inspector would wire (here set by data: a target component and a method name).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        private readonly List<(object target, MethodInfo method)> persistent = new List<(object, MethodInfo)>();

        internal void AddPersistentListener(object target, MethodInfo method) => persistent.Add((target, method));

        protected void InvokePersistent(object[] args)
        {
            foreach (var (target, method) in persistent)
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
        }
    }

    /// <summary>
    /// Unlike Unity's UnityEvent, this one has no RemoveListener or RemoveAllListeners, so a
    /// listener added in code stays for the event's whole life.
    /// </summary>
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            InvokePersistent(null);
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (var call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}
