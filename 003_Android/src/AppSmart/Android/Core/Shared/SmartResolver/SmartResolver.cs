/*
 * Static front for the MvvmCross IoC container. Registration, resolvability checks and resolution
 * all go through getProvider, which first initializes the container if none exists. GetInstance
 * swallows every exception and returns null, so callers check for null rather than catching
 * resolution errors.
 */
using System;
using MvvmCross;
using MvvmCross.IoC;

namespace Shared
{
    public static class SmartResolver
    {
        public static void RegisterSingleton<T>(T singleton) where T : class
        {
            getProvider().RegisterSingleton(singleton);
        }

        public static void RegisterType<T>(Func<T> ctor) where T : class
        {
            getProvider().RegisterType(ctor);
        }

        public static bool CanGetInstance<T>() where T : class
        {
            return getProvider().CanResolve(typeof(T));
        }

        /// <summary>
        /// Tries to get an instance from the container, if the container fails to resolve a bean then returns null
        /// </summary>
        public static T GetInstance<T>() where T : class
        {

            try
            {
                return getProvider().Resolve<T>();
            }
            catch
            {
                return null;
            }
        }

        private static IMvxIoCProvider getProvider()
        {
            if (Mvx.IoCProvider == null)
            {
                // Creates the global provider, so calls made before app setup still find a
                // container.
                MvxIoCProvider.Initialize();
            }
            return Mvx.IoCProvider;
        }
    }



}
