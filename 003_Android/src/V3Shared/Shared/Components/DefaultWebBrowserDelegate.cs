/*
 * Default web view delegate that remembers the URL from Initialize, allows every navigation, shows
 * the HUD while a page loads and hides it when loading ends.
 */
using Android.Webkit;

namespace Shared

{
    public class DefaultWebBrowserDelegate : IWebBrowserDelegate
    {
        protected string url;

       public virtual void Initialize(string url)
        {
            this.url = url;
        }

        public virtual bool CanNavigateToUrl(string url)
        {
            return true;
        }

        public virtual bool NavigateForwardUsingExternalBrowser(string url)
        {
            // Null, empty or differing URLs return true for the external browser; only a URL equal
            // to the initial one returns false.
            return string.IsNullOrEmpty(url) || !url.Equals(this.url);
        }

        public virtual void OnLoadingStarted()
        {
            HUD.Instance.Show("");
        }

        public virtual void OnLoadingFinished()
        {
            HUD.Instance.Hide();
        }
    }
}
