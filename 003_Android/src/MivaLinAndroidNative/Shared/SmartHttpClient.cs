/*
 * Builds configured HttpClient objects from one shared, lock-guarded instance that holds the proxy
 * settings and the Authorization schemes. Callers set the proxy and the shopper or admin scheme up
 * front. The credential strings go to the IAuthenticationManager through its encrypt methods, and
 * Create reads them back through getShopperAuth or getAdminAuth whenever it adds a default
 * Authorization header. clear drops both schemes and the admin flag and clears the manager.
 */
using MivaLin.ServiceAgent;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Shared {
    public class SmartHttpClient {
        private static SmartHttpClient _singleton;
        private static object lockInstance = new object();

        private IAuthenticationManager authManager;

        private bool proxyEnabled = false;
        private string proxyIpAddress = null;
        private int proxyPort = 0;
        private string authScheme = null;
        private string adminAuthScheme = null;
        private bool useAdminAuth = false;

        public static SmartHttpClient Instance {
            get {
                lock(lockInstance) {
                    if(_singleton == null) {
                        _singleton = new SmartHttpClient();
                    }

                    // Looked up again on each access while still null, so a null result from the
                    // constructor's lookup gets retried later.
                    if (_singleton.authManager == null) {
                        _singleton.authManager = SmartResolver.GetInstance<IAuthenticationManager>();
                    }

                    return _singleton;
                }
            }
        }

        private SmartHttpClient() {
            authManager = SmartResolver.GetInstance<IAuthenticationManager>();
        }

        /// <summary>
        /// timeout is in seconds. Each call builds a new HttpClient around a handler from
        /// IHttpMassegeHandlerProvider, using the proxy overload only when a usable proxy is set.
        /// </summary>
        public HttpClient Create(int timeout, HttpClientParameters parameters) {
            HttpClient client;

            if(proxyEnabled) {
                client = getProxyClient();
            }
            else {
                client = getNormalClient();
            }

            client.Timeout = TimeSpan.FromSeconds(timeout);
            client.DefaultRequestHeaders.TryAddWithoutValidation("Accept-Encoding", "gzip, deflate, sdch");

            // With no parameters, the client carries only the timeout and the Accept-Encoding
            // header, with no Authorization.
            if(parameters == null) {
                return client;
            }

            // Precedence: an explicit authenticationHeader wins. Otherwise an "Authorization" key
            // in headers suppresses the defaults and is applied by the loop below. Otherwise admin
            // auth is used when the flag is on and its scheme is set, then the shopper scheme.
            // Example: useAdminAuth true with adminAuthScheme null falls through to the shopper
            // scheme.
            if(parameters.authenticationHeader != null) {
                client.DefaultRequestHeaders.Authorization = parameters.authenticationHeader;
            } else {
                if (parameters.headers == null || parameters.headers.Count <= 0 || !parameters.headers.ContainsKey("Authorization")) {
                    if(this.useAdminAuth && !string.IsNullOrEmpty(adminAuthScheme)) {
                        string param = authManager.getAdminAuth();
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(adminAuthScheme, param);
                    } else if (!string.IsNullOrEmpty(authScheme)) {
                        string param = authManager.getShopperAuth();
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(authScheme, param);
                    }
                }
            }

            if(parameters.headers != null) {
                IEnumerable<string> keys = parameters.headers.Keys;
                // Null values are skipped. Add validates each header, unlike
                // TryAddWithoutValidation above, so a malformed header throws here.
                foreach(string key in keys) {
                    string value = parameters.headers[key];
                    if(value != null) {
                        client.DefaultRequestHeaders.Add(key, value);
                    }
                }
            }

            return client;
        }

        /// <summary>
        /// port arrives as text; a null or non-numeric value makes int.Parse throw, and the catch
        /// turns the proxy off. Example: (true, "host", "x") ends with address null, port 0 and
        /// proxyEnabled false.
        /// </summary>
        public void setProxyEnabled(bool enabled, string ipAddress = null, string port = null) {
            if(enabled) {
                proxyIpAddress = ipAddress;
                try {
                    proxyPort = int.Parse(port);
                    proxyEnabled = true;
                }
                catch {
                    setProxyEnabled(false, null, null);
                    proxyEnabled = false;
                }
            }
            else {
                proxyIpAddress = null;
                proxyPort = 0;
                proxyEnabled = false;
            }
        }

        public string getProxyHost() {
            // Returns "address:port" only when both an address and a nonzero port are stored,
            // otherwise null.
            if(string.IsNullOrEmpty(proxyIpAddress) || (proxyPort == 0)) {
                return null;
            }

            return string.Format("{0}:{1}", proxyIpAddress, proxyPort);
        }

        /// <summary>
        /// The scheme stays here, but the parameter goes straight to the manager, and Create reads
        /// it back through getShopperAuth.
        /// </summary>
        public void setAuthentication(string scheme, string parameter) {
            authScheme = scheme;
            authManager.encryptShopperAuth(parameter);
        }

        public void setAdminAuthentication(string scheme, string parameter) {
            adminAuthScheme = scheme;
            authManager.encryptAdminAuth(parameter);
        }

        public void setUseAdminAuth(bool useAdminAuth) {
            this.useAdminAuth = useAdminAuth;
        }

        public bool getIsUsingAdminAuth() {
            return useAdminAuth;
        }

        /// <summary>
        /// Afterwards, Create attaches no default Authorization until a scheme is set again.
        /// </summary>
        public void clear() {
            authScheme = null;
            adminAuthScheme = null;
            useAdminAuth = false;
            authManager.clear();
        }

        private HttpClient getProxyClient() {
            // A proxy enabled with an empty address or a parsed port of 0 falls back to a client
            // without a proxy.
            if(string.IsNullOrEmpty(proxyIpAddress) || (proxyPort == 0)) {
                return getNormalClient();
            }

            return new HttpClient(SmartResolver.GetInstance<IHttpMassegeHandlerProvider>().GetHandler(proxyIpAddress, proxyPort));
        }

        private HttpClient getNormalClient() {
            return new HttpClient(SmartResolver.GetInstance<IHttpMassegeHandlerProvider>().GetHandler());
        }
    }
}
