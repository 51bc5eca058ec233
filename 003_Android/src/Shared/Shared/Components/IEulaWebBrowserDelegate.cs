/*
 * Browser delegate for the EULA page: loads a URL with a finished callback and tells whether long
 * clicks are enabled.
 */
using System;

namespace Shared
{
    public interface IEulaWebBrowserDelegate : IWebBrowserDelegate
    {
        void Initialize(string url, Action onLoadingFinished);

        bool enableLongClick();
    }
}
