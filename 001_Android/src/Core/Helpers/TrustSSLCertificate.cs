/*
 * Replaces the process-wide default socket factory of HttpsURLConnection with one from a freshly
 * initialized TLS context, so HTTPS connections opened through that class afterwards use it.
 */
using Java.Security;
using Javax.Net.Ssl;
using Java.Security.Cert;
using Shared;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
    public class TrustSSLCertificate : ITrustSSLCertificate
    {
        public void Trust()
        {
            // Use the platform's default trust managers and host name verification
            var sslContext = Javax.Net.Ssl.SSLContext.GetInstance("TLS");
            sslContext.Init(null, null, new Java.Security.SecureRandom());
            HttpsURLConnection.DefaultSSLSocketFactory = sslContext.SocketFactory;
        }
    }
}
