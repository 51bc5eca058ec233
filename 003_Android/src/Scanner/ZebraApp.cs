/*
 * Bootstraps the MvvmCross app. App fills in the server address from configuration when none is
 * stored, then registers every creatable type whose name ends in "Service" as a lazy singleton
 * behind its interfaces. It also sets the splash screen as the start view model and logs unhandled
 * exceptions from construction onward. CustomAppStart is a start object that always reports itself
 * started and whose Start does nothing.
 */
namespace Shared
{
	using System;
	using System.Threading.Tasks;
	using MvvmCross.IoC;
	using MvvmCross.ViewModels;

	public class CustomAppStart : IMvxAppStart
	{

		public CustomAppStart()
		{
		}

		public bool IsStarted
		{
			get { return true; }
		}

		public void ResetStart()
		{
		}

		/// <summary>
		/// Runs the empty Start on a thread-pool thread and completes once it returns.
		/// </summary>
		public async Task StartAsync(object hint = null)
		{
			await Task.Run(() =>
			{
				Start(hint);
			});
		}

		public void Start(object hint = null)
		{
		}
	}
    
	public class App : MvvmCross.ViewModels.MvxApplication
	{
		public App()
		{
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(HandleUnhandledException);
		}

        public override void Initialize()
        {
            initializeServerIp();

			// Only types named with a "Service" suffix are registered; each is created on first
			// resolution and shared after that.
			CreatableTypes()
				.EndingWith("Service")
				.AsInterfaces()
				.RegisterAsLazySingleton();

            SmartLogger.info(this.GetType().Name, "AppLifecycle - App - Initialize");
            RegisterAppStart<SplashScreenViewModel>();
        }

        protected void HandleUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            var e = (Exception)args.ExceptionObject;
            SmartLogger.error("=BRK=BRK=BRK=276=BRK=", "MyHandler caught : " + e.Message + " " + e.StackTrace);
        }

        public void initializeServerIp()
        {
            var applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
            // A stored address is kept; only a null or empty one is replaced with the configured
            // ServerIp.
            if (string.IsNullOrEmpty(applicationLifecycleManager.GetServerIp()))
            {
                var serverIp = SmartResolver.GetInstance<Shared.IConfigurationFlag>().ServerIp();
                applicationLifecycleManager.SetServerIp(serverIp);
            }
        }
    }
}
