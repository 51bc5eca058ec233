/*
 * An MvvmCross application whose constructor hooks the process-wide unhandled-exception event, so
 * crashes are logged with message and stack trace. Initialize registers nothing.
 */
namespace Shared
{
	using System;

	public class ZebraApp : MvvmCross.ViewModels.MvxApplication
	{
		public ZebraApp()
        {
            // Subscribing in the constructor starts logging as soon as the app object exists,
            // before Initialize runs.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(HandleUnhandledException);
        }

        public override void Initialize()
        {

        }

        protected void HandleUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            var e = (Exception)args.ExceptionObject;
            SmartLogger.error("=BRK=BRK=BRK=276=BRK=", "MyHandler caught : " + e.Message + " " + e.StackTrace);
        }
    }
}
