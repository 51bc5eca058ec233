// Stand-in for Xamarin.Android.Net.AndroidClientHandler: an HttpClientHandler (so HTTP really works, over .NET), which asks
// its SSL hooks as the Android one does for https requests and reports connection failures with Java.Net exceptions inside.
using System;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Javax.Net.Ssl;

namespace Xamarin.Android.Net
{
    public class AndroidClientHandler : HttpClientHandler
    {
        public AndroidClientHandler() { }


        protected virtual SSLSocketFactory ConfigureCustomSSLSocketFactory(HttpsURLConnection connection) => null;
        protected virtual IHostnameVerifier GetSSLHostnameVerifier(HttpsURLConnection connection) => null;

        sealed class Connection : HttpsURLConnection
        {
            public Connection(Uri url) : base(url) { }
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (request.RequestUri != null && request.RequestUri.Scheme == Uri.UriSchemeHttps)
            {
                var connection = new Connection(request.RequestUri);
                // The hooks are called but what they return is dropped, so TLS and host checks
                // stay those of .NET; the Android handler applies the factory and verifier to its
                // connection.
                ConfigureCustomSSLSocketFactory(connection);
                GetSSLHostnameVerifier(connection);
            }
            try
            {
                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }
            catch (HttpRequestException e) when (e.InnerException is SocketException se)
            {
                Java.IO.IOException inner = se.SocketErrorCode == SocketError.HostNotFound || se.SocketErrorCode == SocketError.NoData
                    ? new Java.Net.UnknownHostException("Unable to resolve host \"" + request.RequestUri?.Host + "\"")
                    : new Java.Net.ConnectException("Failed to connect to " + request.RequestUri?.Authority + ": " + se.Message);
                throw new HttpRequestException(e.Message, inner);
            }
        }
    }
}
