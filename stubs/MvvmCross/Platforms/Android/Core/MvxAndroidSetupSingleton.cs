// Stands in for MvvmCross.Platforms.Android.Core.MvxAndroidSetupSingleton: the one setup of the process, of the
// type the Application registered; runs it on demand (first MvxActivity, or the host starting the app).
using System;
using Android.Content;
using MvvmCross.Exceptions;

namespace MvvmCross.Platforms.Android.Core
{
    public class MvxAndroidSetupSingleton
    {
        private static readonly object InstanceLock = new object();
        private static Func<MvxAndroidSetup> setupFactory;
        private static MvxAndroidSetupSingleton instance;

        private MvxAndroidSetupSingleton(MvxAndroidSetup setup)
        {
            Setup = setup;
        }

        public MvxAndroidSetup Setup { get; }

        public static void RegisterSetupType<TMvxSetup>() where TMvxSetup : MvxAndroidSetup, new()
        {
            setupFactory = () => new TMvxSetup();
        }

        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (InstanceLock)
            {
                if (instance != null)
                    return instance;
                // Without a registered setup type this stub throws; MvvmCross first searches the
                // loaded assemblies for a setup class.
                if (setupFactory == null)
                    throw new MvxException("No setup type registered: the Application must derive from MvxAndroidApplication<TSetup, TApp>");
                var setup = setupFactory();
                setup.PlatformInitialize(applicationContext);
                instance = new MvxAndroidSetupSingleton(setup);
                return instance;
            }
        }

        public void EnsureInitialized()
        {
            Setup.EnsureInitialized();
        }
    }
}
