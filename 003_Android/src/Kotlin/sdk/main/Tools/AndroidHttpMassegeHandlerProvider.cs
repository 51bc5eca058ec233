/*
 * Builds HttpMessageHandlers on top of SmartAndroidClientHandler, with gzip and deflate
 * decompression and a certificate check that passes only when the platform reports no SSL policy
 * errors. The second overload takes that handler and adds an HTTP proxy when an address and port
 * are given.
 */
using System;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Shared;

namespace com.mivalin.android.core.sdk.Tools
{
    public class AndroidHttpMassegeHandlerProvider : IHttpMassegeHandlerProvider
    {
        public HttpMessageHandler GetHandler()
        {
            SmartAndroidClientHandler clientHandler = new SmartAndroidClientHandler();
            clientHandler.AutomaticDecompression = System.Net.DecompressionMethods.Deflate | System.Net.DecompressionMethods.GZip;
            clientHandler.ServerCertificateCustomValidationCallback = (message, cert, chain, errors) => { return errors == SslPolicyErrors.None; };
            return clientHandler;
        }

        public HttpMessageHandler GetHandler(string proxyAddress, int proxyPort)
        {
            HttpMessageHandler messageHandler = GetHandler();

            // The proxy is set only when the address is non-empty and the port is non-zero; for
            // example, port 0 returns the plain handler unchanged.
            if (!(String.IsNullOrEmpty(proxyAddress) || proxyPort == 0))
            {
                ((messageHandler as HttpClientHandler)).UseProxy = true;
                ((messageHandler as HttpClientHandler)).Proxy = new System.Net.WebProxy(proxyAddress, proxyPort);
            }
            return messageHandler;
        }
    }
}
