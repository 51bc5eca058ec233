/*
 * Pulls values out of deep-link text. Parse reads numeric order and user ids, and ParseCustomerId
 * reads a member id after undoing a fixed set of percent escapes. Both go through
 * getUrlQueryParams, which takes the query part from getArguments and splits it on '&' and then
 * '='. Text without 'http' is treated as a bare query string, so 'orderId=5&userId=9' works as
 * well as a full link.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.MivaLin.Views
{
    public class DeepLinkUrlParser
    {
        private const string orderIdKey = "orderId";
        private const string appUserIdKey = "userId";
        private const string customerIdKey = "memberId";

        public DeepLinkAppUser Parse(string urlContent)
        {
            // Ids default to 0 when the key is missing, and long.TryParse also leaves 0 when the
            // value is not a valid long; for example, 'orderId=abc' gives 0.
            long orderId = 0;
            long userId = 0;

            Dictionary<string, string> queryParameters = getUrlQueryParams(urlContent);
            if (queryParameters.ContainsKey(orderIdKey))
            {
                long.TryParse(queryParameters[orderIdKey], out orderId);
            }
            if (queryParameters.ContainsKey(appUserIdKey))
            {
                long.TryParse(queryParameters[appUserIdKey], out userId);
            }

            return new DeepLinkAppUser(orderId, userId);
        }

        public string ParseCustomerId(string urlContent)
        {
            if (urlContent == null)
            {
                return null;
            }
            // Braces, raw or encoded, are stripped, and only the listed escapes are decoded, so
            // something like '%40' stays as it is. The member id is returned as unparsed text, or
            // as null if the key is absent.
            string decodedUrl = decodeHtml(urlContent);
            string customerId = null;
            if (decodedUrl != null)
            {
                Dictionary<string, string> queryParameters = getUrlQueryParams(decodedUrl);
                if (queryParameters.ContainsKey(customerIdKey))
                {
                    customerId = queryParameters[customerIdKey];
                }
            }
            
            return customerId;
        }

        private string decodeHtml(string url)
        {
            return url.Replace("%7B", "")
            .Replace("%7D", "")
            .Replace("{", "")
            .Replace("}", "")
            .Replace("%20", " ")
            .Replace("%3A", ":")
            .Replace("%2F", "/")
            .Replace("%3F", "?")
            .Replace("%3D", "=")
            .Replace("%26", "&")
            .Replace("%2E", ".")
            .Replace("%2D", "-")
            .Replace("%5F", "_")
            .Replace("%28", "(")
            .Replace("%29", ")");
        }

        private Dictionary<string, string> getUrlQueryParams(string urlString)
        {
            Dictionary<string, string> queryParamMap = new Dictionary<string, string>();
            
            string arguments = getArguments(urlString);
            string[] keysAndValues = arguments.Split('&');
            foreach (string keyAndValue in keysAndValues)
            {
                // Pairs without '=' are dropped, and with more than one '=', as in 'a=b=c', only
                // 'b' is kept. Dictionary.Add throws ArgumentException if the same key appears
                // twice.
                string[] keyAndValueSplit = keyAndValue.Split('=');
                if (keyAndValueSplit.Length >= 2)
                {
                    queryParamMap.Add(keyAndValueSplit[0], keyAndValueSplit[1]);
                }
            }

            return queryParamMap;
        }

        private string getArguments(string urlString)
        {
            // Only text containing 'http' is split at '?', and only the segment after the first
            // '?' and before any second one is kept. Without a '?', the whole string, scheme and
            // path included, goes on to the '&' split.
            if (urlString.Contains("http"))
            {
                string[] splitContent = urlString.Split("?");
                if (splitContent.Length > 1)
                {
                    return splitContent[1];
                }
            }
            return urlString;
        }
    }
}
