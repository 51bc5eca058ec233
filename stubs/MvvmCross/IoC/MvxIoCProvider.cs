// Stands in for MvvmCross.IoC.MvxIoCProvider: one process-wide container with singletons, factories and lazy
// singletons keyed by type (closed generic types included). A later registration replaces an earlier one;
// resolving an unregistered type throws.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Exceptions;

namespace MvvmCross.IoC
{
    public class MvxIoCProvider : IMvxIoCProvider
    {
        private static readonly object InstanceLock = new object();
        private static MvxIoCProvider instance;

        private readonly object registryLock = new object();
        private readonly Dictionary<Type, Func<object>> resolvers = new Dictionary<Type, Func<object>>();

        internal static MvxIoCProvider Instance => instance;

        // Creates the container the first time; later calls return the existing one, so early registrations survive.
        public static IMvxIoCProvider Initialize()
        {
            lock (InstanceLock)
            {
                if (instance == null)
                    instance = new MvxIoCProvider();
                return instance;
            }
        }

        protected MvxIoCProvider()
        {
        }

        public bool CanResolve<T>() where T : class => CanResolve(typeof(T));

        public bool CanResolve(Type type)
        {
            lock (registryLock)
                return resolvers.ContainsKey(type);
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (!TryResolve(type, out object resolved))
                throw new MvxException("Failed to resolve type " + type.FullName);
            return resolved;
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            var found = TryResolve(typeof(T), out object value);
            resolved = value as T;
            return found;
        }

        public bool TryResolve(Type type, out object resolved)
        {
            Func<object> resolver;
            lock (registryLock)
            {
                if (!resolvers.TryGetValue(type, out resolver))
                {
                    resolved = null;
                    return false;
                }
            }
            // Called outside the lock: a factory may resolve other types, from any thread.
            resolved = resolver();
            return true;
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
            => RegisterSingleton(typeof(TInterface), theObject);

        public void RegisterSingleton(Type tInterface, object theObject)
            => Register(tInterface, () => theObject);

        public void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class
            => Register(typeof(TInterface), () => constructor());

        public void RegisterType(Type t, Func<object> constructor)
            => Register(t, constructor);

        public void RegisterLazySingleton(Type tInterface, Func<object> constructor)
        {
            var lazy = new Lazy<object>(constructor, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
            Register(tInterface, () => lazy.Value);
        }

        // Creates a type through its public constructor with the most parameters that the container can fill.
        public object IoCConstruct(Type type)
        {
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length);
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                var arguments = new object[parameters.Length];
                var ok = true;
                for (int i = 0; i < parameters.Length && ok; i++)
                {
                    if (TryResolve(parameters[i].ParameterType, out object argument))
                        arguments[i] = argument;
                    else if (parameters[i].IsOptional)
                        arguments[i] = Type.Missing;
                    else
                        ok = false;
                }
                if (ok)
                    return constructor.Invoke(BindingFlags.OptionalParamBinding, null, arguments, null);
            }
            throw new MvxException("Failed to construct " + type.FullName + ": no constructor whose parameters can be resolved");
        }

        private void Register(Type key, Func<object> resolver)
        {
            lock (registryLock)
                resolvers[key] = resolver;
        }
    }
}
