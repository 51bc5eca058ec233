/*
 * Bundles what one HTTP call needs: URL, body object, extra headers, an authentication header and
 * the method. All overloads funnel into the five-argument constructor, which infers the method
 * when none is given. addHeader and setAuthentication let a caller adjust headers after
 * construction.
 */
using System.Collections.Generic;
using System.Net.Http.Headers;

namespace MivaLin.ServiceAgent
{
    public class HttpClientParameters
    {
        /// <summary>
        /// Setters are private, so after construction only addHeader and setAuthentication change
        /// state, and only the headers and authenticationHeader properties.
        /// </summary>
        public string                           url                     { private set; get; }
        public object                           obj                     { private set; get; }
        public Dictionary <string, string>      headers                 { private set; get; }
        public AuthenticationHeaderValue        authenticationHeader    { private set; get; }
        public HttpRequestMethod                method                  { private set; get; }

        public HttpClientParameters(string                              url, 
                                    object                              obj,
                                    AuthenticationHeaderValue           authenticationHeader, 
                                    Dictionary <string, string>         headers,
                                    HttpRequestMethod?                  method)
        {
            this.url                    = url;
            this.obj                    = obj;
            this.authenticationHeader   = authenticationHeader;
            this.headers                = headers;
            // Example: new HttpClientParameters(url) has a null obj and a null method, so it
            // becomes Get. new HttpClientParameters(url, request) has a body, so it becomes Post.
            if(method == null)
            {
                if(obj == null)
                {
                    this.method = HttpRequestMethod.Get;
                    return;
                }
                this.method = HttpRequestMethod.Post;
                return;
            }
            // An explicit method always wins over the inference, even when it disagrees with the
            // body, such as Get with a non-null obj.
            this.method = (HttpRequestMethod)method;
        }

        public HttpClientParameters(string                              url, 
                                    object                              obj, 
                                    AuthenticationHeaderValue           authenticationHeader, 
                                    HttpRequestMethod?                  method = null) : 
                                    this(url, obj, authenticationHeader, null, method) { }

        public HttpClientParameters(string                              url, 
                                    object                              obj, 
                                    Dictionary <string, string>         headers, 
                                    HttpRequestMethod?                  method = null) : 
                                    this(url, obj, null, headers, method) { }

        public HttpClientParameters(string url, object obj, HttpRequestMethod? method = null) : 
                                    this(url, obj, null, null, method) { }

        public HttpClientParameters(string url, HttpRequestMethod? method = null) : 
                                    this(url, null, null, null, method) { }

        public void addHeader(string key, string value)
        {
            // The dictionary is created lazily, because every constructor except the headers
            // overload leaves headers null.
            if(headers == null)
            {
                headers = new Dictionary <string, string>();
            }
            // Removing the key first makes a repeated key replace the old value; Dictionary.Add
            // throws on a duplicate key.
            if(headers.ContainsKey(key))
            {
                headers.Remove(key);
            }

            // A null value therefore only deletes: addHeader("X", null) removes any existing X and
            // adds nothing.
            if(value == null)
            {
                return;
            }
            headers.Add(key, value);
        }

        public void setAuthentication(string scheme, string parameter)
        {
            // If either part is null the call is ignored and any earlier authentication header is
            // kept.
            if(scheme == null || parameter == null)
            {
                return;
            }
            authenticationHeader = new AuthenticationHeaderValue(scheme, parameter);
        }
    }
}
