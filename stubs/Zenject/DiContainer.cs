// Stand-in for Zenject (dependency injection for Unity), building with ActivatorUtilities.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.DependencyInjection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    public class DiContainer : IServiceProvider, IServiceProviderIsService
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly ConditionalWeakTable<object, object> injected = new ConditionalWeakTable<object, object>();
        private readonly DiContainer parent;
        private readonly List<Binding> bindings = new List<Binding>();

        public DiContainer(DiContainer parent = null)
        {
            this.parent = parent;
        }

        public ContractBinder<T> Bind<T>()
        {
            return new ContractBinder<T>(Add(new[] { typeof(T) }, typeof(T), null));
        }

        public BindingBinder BindInterfacesAndSelfTo<T>()
        {
            return new BindingBinder(Add(typeof(T).GetInterfaces().Prepend(typeof(T)), typeof(T), null));
        }

        public BindingBinder BindInstance<T>(T instance)
        {
            return new BindingBinder(Add(new[] { typeof(T) }, instance.GetType(), instance));
        }

        public void BindInstances(params object[] instances)
        {
            foreach (var instance in instances)
            {
                Add(new[] { instance.GetType() }, instance.GetType(), instance);
            }
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }

        public void Inject(object target)
        {
            if (!injected.TryAdd(target, null))
            {
                return;
            }
            var chain = new List<Type>();
            for (var type = target.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                chain.Insert(0, type);
            }
            foreach (var type in chain)
            {
                foreach (var field in type.GetFields(Members).Where(f => f.IsDefined(typeof(InjectAttribute))))
                {
                    field.SetValue(target, Resolve(field.FieldType));
                }
                foreach (var property in type.GetProperties(Members).Where(p => p.IsDefined(typeof(InjectAttribute))))
                {
                    property.SetValue(target, Resolve(property.PropertyType));
                }
            }
            foreach (var method in chain.SelectMany(t => t.GetMethods(Members)).Where(m => m.IsDefined(typeof(InjectAttribute))))
            {
                var arguments = method.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IServiceProviderIsService))
            {
                return this;
            }
            return Find(serviceType)?.Get();
        }

        public bool IsService(Type serviceType)
        {
            return Find(serviceType) != null;
        }

        internal object Resolve(Type type)
        {
            var binding = Find(type);
            if (binding == null)
            {
                // Zenject throws ZenjectException here, so a caller catching that type will not
                // catch this InvalidOperationException.
                throw new InvalidOperationException("Zenject: nothing is bound to " + type.FullName);
            }
            return binding.Get();
        }

        internal void ResolveNonLazy()
        {
            for (var i = 0; i < bindings.Count; i++)
            {
                if (bindings[i].NonLazy)
                {
                    bindings[i].Get();
                }
            }
        }

        internal List<T> ResolveAll<T>()
        {
            // Only this container's bindings are searched, unlike Find; Zenject's ResolveAll also
            // gathers matches from parent containers.
            return bindings.Where(b => b.Contracts.Contains(typeof(T))).Select(b => (T)b.Get()).ToList();
        }

        private Binding Find(Type type)
        {
            // The first matching binding wins; Zenject's Resolve throws instead when one container
            // has several matches for a contract.
            return bindings.FirstOrDefault(b => b.Contracts.Contains(type)) ?? parent?.Find(type);
        }

        private Binding Add(IEnumerable<Type> contracts, Type concrete, object instance)
        {
            var binding = new Binding(this, contracts.ToList(), concrete, instance);
            bindings.Add(binding);
            return binding;
        }

        internal class Binding
        {
            public readonly List<Type> Contracts;
            public Type Concrete;
            public object[] Arguments = new object[0];
            public Object Prefab;
            public bool Single;
            public bool NonLazy;
            private readonly DiContainer container;
            private object instance;
            private bool building;

            public Binding(DiContainer container, List<Type> contracts, Type concrete, object instance)
            {
                this.container = container;
                Contracts = contracts;
                Concrete = concrete;
                this.instance = instance;
            }

            public object Get()
            {
                if (instance != null)
                {
                    return instance;
                }
                if (building)
                {
                    // Zenject reports a circular dependency with ZenjectException rather than
                    // InvalidOperationException.
                    throw new InvalidOperationException("Zenject: circular constructor dependency building " + Concrete.FullName);
                }
                building = true;
                object made;
                IEnumerable<object> targets;
                try
                {
                    made = Prefab == null ? Construct(out targets) : Instantiate(out targets);
                }
                finally
                {
                    building = false;
                }
                // The single instance is kept per binding: two AsSingle bindings with the same
                // concrete type build two objects here, while Zenject shares one instance between
                // them.
                if (Single)
                {
                    instance = made;
                }
                foreach (var target in targets)
                {
                    container.Inject(target);
                }
                return made;
            }

            private object Construct(out IEnumerable<object> targets)
            {
                var made = ActivatorUtilities.CreateInstance(container, Concrete, Arguments);
                targets = new[] { made };
                return made;
            }

            private object Instantiate(out IEnumerable<object> targets)
            {
                var copy = Object.Instantiate(Prefab);
                var gameObject = copy as GameObject ?? ((Component)copy).gameObject;
                var behaviours = gameObject.GetComponentsInChildren<MonoBehaviour>(true);
                targets = behaviours;
                return behaviours.FirstOrDefault(b => Concrete.IsInstanceOfType(b))
                    ?? throw new InvalidOperationException("Zenject: prefab " + Prefab.name + " has no " + Concrete.FullName);
            }
        }
    }

    public class BindingBinder
    {
        internal readonly DiContainer.Binding Binding;

        internal BindingBinder(DiContainer.Binding binding)
        {
            Binding = binding;
        }

        public BindingBinder AsSingle()
        {
            Binding.Single = true;
            return this;
        }

        public BindingBinder WithArguments(params object[] arguments)
        {
            Binding.Arguments = arguments;
            return this;
        }

        public BindingBinder NonLazy()
        {
            Binding.NonLazy = true;
            return this;
        }

        public BindingBinder FromComponentInNewPrefab(Object prefab)
        {
            Binding.Prefab = prefab;
            return this;
        }
    }

    public class ContractBinder<TContract> : BindingBinder
    {
        internal ContractBinder(DiContainer.Binding binding) : base(binding)
        {
        }

        public BindingBinder To<TConcrete>() where TConcrete : TContract
        {
            Binding.Concrete = typeof(TConcrete);
            return this;
        }
    }
}
