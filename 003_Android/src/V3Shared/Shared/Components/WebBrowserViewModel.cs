/*
 * Holds the URL for the web browser screen and the type name of the view model that opened it.
 * Init passes the URL on to the resolved IWebBrowserDelegate. GoBack navigates to the sender type
 * when its name resolves. Both values are written to and read from the view model attributes under
 * fixed keys, so they can be restored later.
 */
using System;
using System.Text;
using Android.Content;
using Newtonsoft.Json;

namespace Shared
{
	public class WebBrowserViewModel : BaseViewModel
	{

		static readonly String WEB_BROWSER_URL_ATTR = "url";
		static readonly String WEB_BROWSER_SENDER_ATTR = "sender";

		public String url;
		private String senderViewModel;

		public void Init(String url = null, String senderViewModel = null)
		{
			this.url = url;
			this.senderViewModel = senderViewModel;

		    var webBrowserDelegate = SmartResolver.GetInstance<IWebBrowserDelegate>();
		    webBrowserDelegate.Initialize(url);
        }

		public void GoBack()
		{
			if (!string.IsNullOrEmpty(senderViewModel))
			{
				// Type.GetType returns null for a name it cannot resolve, such as a short name
				// from another assembly; in that case, or when no sender was given, GoBack does
				// nothing.
				var senderViewModelType = Type.GetType(senderViewModel);

				if (senderViewModelType != null)
				{
					SmartNavigator.Instance.Navigate(senderViewModelType);
				}
			}
		}

	    public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
	    {
	        base.WriteViewModelAttributes(viewModelAttributesMediator);
	        viewModelAttributesMediator.PutString(WEB_BROWSER_URL_ATTR, url);
            viewModelAttributesMediator.PutString(WEB_BROWSER_SENDER_ATTR, senderViewModel);
        }

	    /// <summary>
	    /// Missing keys read back as null, which matches Init's defaults; unlike Init, this does
	    /// not pass the URL to the browser delegate.
	    /// </summary>
	    public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
	        base.ReadViewModelAttributes(viewModelAttributesMediator);
	        url = viewModelAttributesMediator.GetString(WEB_BROWSER_URL_ATTR, null);
            senderViewModel = viewModelAttributesMediator.GetString(WEB_BROWSER_SENDER_ATTR, null);
        }
	}
}
