// Stand-in for Nancy's TinyIoCContainer: interface registrations are singletons, unregistered concrete classes
// are built anew each time from their greediest constructor whose parameters resolve.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nancy.TinyIoc
{
    public class TinyIoCContainer
    {
        readonly Dictionary<Type, Type> _registrations = new Dictionary<Type, Type>();
        readonly Dictionary<Type, object> _singletons = new Dictionary<Type, object>();

        public void Register<TRegister, TImplementation>() where TRegister : class where TImplementation : class, TRegister
            => Register(typeof(TRegister), typeof(TImplementation));

        public void Register(Type registerType, Type implementation)
        {
            lock (_registrations) { _registrations[registerType] = implementation; _singletons.Remove(registerType); }
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            Type implementation;
            lock (_registrations)
            {
                if (_singletons.TryGetValue(type, out var single)) return single;
                _registrations.TryGetValue(type, out implementation);
            }
            if (implementation == null) return Build(type);
            var built = Build(implementation);
            lock (_registrations)
            {
                if (_singletons.TryGetValue(type, out var single)) return single;
                return _singletons[type] = built;
            }
        }

        object Build(Type type)
        {
            if (type.IsAbstract || type.IsInterface || type.IsPrimitive || type == typeof(string))
                throw new InvalidOperationException("Unable to resolve " + type.FullName + ": nothing is registered for it");
            Exception last = null;
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                object[] args;
                try { args = ctor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray(); }
                catch (InvalidOperationException e) { last = e; continue; }
                return ctor.Invoke(args);
            }
            throw new InvalidOperationException("Unable to resolve " + type.FullName, last);
        }

        // A type that can't be loaded here (e.g. one built on WPF under Mono) is left out.
        internal static T Try<T>(Func<T> get)
        {
            try { return get(); }
            catch (TypeLoadException) { return default(T); }
        }

        /// <summary>Registers each interface that exactly one concrete class of the given types implements (where several
        /// do, the one declared beside the interface, if it is the only one there).</summary>
        internal void AutoRegister(IEnumerable<Type> types)
        {
            var concrete = types.Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && Try(() => t.GetConstructors().Any()));
            foreach (var group in concrete.SelectMany(t => (Try(() => t.GetInterfaces()) ?? new Type[0]).Where(i => !i.IsGenericType || !i.ContainsGenericParameters).Select(i => Tuple.Create(i, t)))
                                          .GroupBy(p => p.Item1))
            {
                var implementations = group.Select(p => p.Item2).Distinct().ToList();
                if (implementations.Count > 1) implementations = implementations.Where(t => t.Assembly == group.Key.Assembly).ToList();
                if (implementations.Count == 1 && !_registrations.ContainsKey(group.Key)) Register(group.Key, implementations[0]);
            }
        }
    }
}
