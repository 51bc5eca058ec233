/*
 * Subclasses Xamarin.Android's AndroidClientHandler, overriding the SSL socket factory and
 * hostname verifier hooks only to return the base results. A hostname verifier is also defined
 * whose Verify returns the answer of the platform's default verifier.
 */
using System;
using System.Net.Http;
using Android.Net;
using Xamarin.Android.Net;
using Javax.Net.Ssl;
using Android.Runtime;

namespace com.mivalin.android.core.sdk.Tools
{
    public class SmartAndroidClientHandler : AndroidClientHandler
    {
        protected override SSLSocketFactory ConfigureCustomSSLSocketFactory(HttpsURLConnection connection)
        {
            return base.ConfigureCustomSSLSocketFactory(connection);
        }

        protected override IHostnameVerifier GetSSLHostnameVerifier(HttpsURLConnection connection)
        {
            return base.GetSSLHostnameVerifier(connection);
        }
    }

    public class BypassHostnameVerifier : Java.Lang.Object, IHostnameVerifier
    {
        public bool Verify(string hostname, ISSLSession session)
        {
            // Delegates to HttpsURLConnection's default verifier, so it accepts exactly the
            // hostnames that the default check accepts.
            return HttpsURLConnection.DefaultHostnameVerifier.Verify(hostname, session);
        }
    }
}
