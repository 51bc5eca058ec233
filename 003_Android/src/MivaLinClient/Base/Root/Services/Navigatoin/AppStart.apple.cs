/*
 * Starts the app by navigating to the splash screen and then marking itself started; ResetStart
 * and StartAsync throw NotImplementedException.
 */
using System;
using Android.Icu.Number;
using MvvmCross.ViewModels;
using MvvmCross.Exceptions;
using System.Threading.Tasks;

namespace Shared
{
	public class iOSAppStart : IMvxAppStart
	{
		public iOSAppStart() {
		}

		public bool IsStarted { get; set; }

		public void ResetStart()
		{
			throw new NotImplementedException();
		}

		public void Start(object hint = null)
		{
			SmartNavigator.Instance.Navigate<SplashScreenViewModel> ();
			IsStarted = true;
		}

		public Task StartAsync(object hint = null)
		{
			throw new NotImplementedException();
		}
	}
}
