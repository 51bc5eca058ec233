namespace Shared
{
    public interface IWebBrowserDelegate
    {
        /// <summary>
        /// Initializes the WebBrowser with an initial URL
        /// </summary>
        void Initialize(string url);


        void OnLoadingStarted();

        /// <summary>
        /// Callback for anything that needs to operate after the browser is done loading the web page
        /// </summary>
        void OnLoadingFinished();


        bool NavigateForwardUsingExternalBrowser(string url);
        bool CanNavigateToUrl(string url);
    }
}
