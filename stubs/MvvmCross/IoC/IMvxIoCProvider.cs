// Stands in for MvvmCross.IoC.IMvxIoCProvider: the container interface the code and the replacement use.
using System;

namespace MvvmCross.IoC
{
    /// <summary>
    /// Lacks library members such as CreateChildContainer and RegisterType&lt;TFrom, TTo&gt;.
    /// </summary>
    public interface IMvxIoCProvider
    {
        bool CanResolve<T>() where T : class;
        bool CanResolve(Type type);
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        bool TryResolve<T>(out T resolved) where T : class;
        bool TryResolve(Type type, out object resolved);
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        void RegisterSingleton(Type tInterface, object theObject);
        void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class;
        void RegisterType(Type t, Func<object> constructor);
        void RegisterLazySingleton(Type tInterface, Func<object> constructor);
        object IoCConstruct(Type type);
    }
}
