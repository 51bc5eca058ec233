/*
 * Browser delegate that answers false to every navigation and external-browser request, shows no
 * loading HUD because the base start hook is overridden empty, and on load completion only invokes
 * the callback given to Initialize.
 */
using System;
using Xamarin.Android.Net;
using Android.OS;
using Android.Webkit;
using static Android.Content.Res.Resources;

namespace Shared
{
	public class EulaWebBrowserDelegate : DefaultWebBrowserDelegate, IEulaWebBrowserDelegate {

		private Action onLoadingFinished;

		public void Initialize(string url, Action onLoadingFinished)
		{
			Initialize(url);
			this.onLoadingFinished = onLoadingFinished;
		}

		public override bool CanNavigateToUrl(string url)
		{
			return false;
		}

		public override bool NavigateForwardUsingExternalBrowser(string url)
		{
			return false;
		}

		public override void OnLoadingStarted()
		{
		}

		public override void OnLoadingFinished()
		{
			onLoadingFinished?.Invoke();
		}

		public bool enableLongClick() {
			return false;
		}
	}
}
