/*
 * Pulls name=value pairs that follow a ?, & or | into a dictionary, with values kept exactly as
 * they appear and not URL-decoded.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Shared
{
    public static class UriUtils
    {
        static readonly Regex _regex = new Regex(@"[?|&]([\w\.]+)=([^?|^&]+)");

        public static IReadOnlyDictionary<string, string> ParseQueryString(string uri)
        {
            var match = _regex.Match(uri);
            var paramaters = new Dictionary<string, string>();
            while (match.Success)
            {
                // Add throws if a name repeats, for example ?a=1&a=2.
                paramaters.Add(match.Groups[1].Value, match.Groups[2].Value);
                match = match.NextMatch();
            }
            return paramaters;
        }
    }
}
