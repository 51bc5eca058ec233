// Stand-in for the Android platform: Javax.Net.Ssl. TLS itself is done by .NET (see Xamarin.Android.Net.AndroidClientHandler);
// these hold the factories and verifiers the code sets, and the default verifier checks the host name of the session.
using System;
using System.Linq;
using Java.Security;

namespace Javax.Net
{
    public abstract class SocketFactory : Java.Lang.Object
    {
        protected SocketFactory() { }
    }
}

namespace Javax.Net.Ssl
{
    public interface ISSLSession
    {
        string PeerHost { get; }
        string Protocol { get; }
    }

    public interface IHostnameVerifier
    {
        bool Verify(string hostname, ISSLSession session);
    }

    public interface IKeyManager { }
    public interface ITrustManager { }

    public class SSLSocketFactory : SocketFactory
    {
        internal SSLSocketFactory(SSLContext context) { Context = context; }
        internal SSLContext Context { get; }
        public static SocketFactory Default { get; } = new SSLSocketFactory(null);
    }

    public class SSLContext : Java.Lang.Object
    {
        SSLContext(string protocol) { Protocol = protocol; }

        public string Protocol { get; }
        public IKeyManager[] KeyManagers { get; private set; }
        public ITrustManager[] TrustManagers { get; private set; }
        public bool Initialised { get; private set; }

        public static SSLContext GetInstance(string protocol)
        {
            var p = (protocol ?? "").ToUpperInvariant();
            // Only these names, in any case, are accepted; Android also offers contexts named
            // TLSv1 and TLSv1.1.
            if (!new[] { "TLS", "TLSV1.2", "TLSV1.3", "SSL", "DEFAULT" }.Contains(p)) throw new NoSuchAlgorithmException(protocol + " SSLContext not available");
            return new SSLContext(protocol);
        }

        public static SSLContext Default { get; } = new SSLContext("Default") { Initialised = true };

        // Null managers mean the platform defaults, as on Android.
        public void Init(IKeyManager[] km, ITrustManager[] tm, SecureRandom random)
        {
            KeyManagers = km; TrustManagers = tm; Initialised = true;
        }

        public SSLSocketFactory SocketFactory
        {
            get
            {
                if (!Initialised) throw new Java.Lang.IllegalStateException("SSLContext is not initialized");
                return new SSLSocketFactory(this);
            }
        }
    }

    public abstract class HttpsURLConnection : Java.Net.HttpURLConnection
    {
        protected HttpsURLConnection(Uri url) : base(url) { }

        public static IHostnameVerifier DefaultHostnameVerifier { get; set; } = new DefaultVerifier();
        public static SSLSocketFactory DefaultSSLSocketFactory { get; set; } = new SSLSocketFactory(null);
        public SSLSocketFactory SSLSocketFactory { get; set; } = DefaultSSLSocketFactory;

        sealed class DefaultVerifier : Java.Lang.Object, IHostnameVerifier
        {
            /// <summary>
            /// The name is only compared, ignoring case, with the session's PeerHost; Android's
            /// default verifier checks it against the names in the server certificate.
            /// </summary>
            public bool Verify(string hostname, ISSLSession session) =>
                session != null && string.Equals(hostname, session.PeerHost, StringComparison.OrdinalIgnoreCase);
        }
    }
}
