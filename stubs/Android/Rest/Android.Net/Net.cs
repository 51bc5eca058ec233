// Stand-in for the Android platform: Android.Net (Uri over System.Uri parsing; connectivity from the machine's network state).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string uriString;

        Uri(string uriString) { this.uriString = uriString ?? ""; }

        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new ArgumentNullException(nameof(uriString)));
        public static Uri Empty { get; } = new Uri("");
        /// <summary>
        /// A null string gives an empty string here, in Encode and Decode alike; Android's encode
        /// and decode return null.
        /// </summary>
        public static string Encode(string s) => System.Uri.EscapeDataString(s ?? "");
        public static string Decode(string s) => System.Uri.UnescapeDataString(s ?? "");

        System.Uri Parsed => System.Uri.TryCreate(uriString, UriKind.Absolute, out var u) ? u : null;

        public string Scheme { get { int i = uriString.IndexOf(':'); int s = uriString.IndexOf('/'); return i > 0 && (s < 0 || i < s) ? uriString.Substring(0, i) : null; } }
        public string Host => Parsed?.Host;
        public int Port => Parsed != null && !Parsed.IsDefaultPort ? Parsed.Port : -1;
        public string Authority => Parsed?.Authority;
        /// <summary>
        /// A string that is not absolute is only cut at ? or # and not decoded, so "a%20b" stays as
        /// it is, while Android decodes the path to "a b".
        /// </summary>
        public string Path => Parsed != null ? Decode(Parsed.AbsolutePath) : uriString.Split('?', '#')[0];
        public string Query { get { var q = EncodedQuery; return q == null ? null : Decode(q); } }
        public string EncodedQuery { get { int i = uriString.IndexOf('?'); if (i < 0) return null; var q = uriString.Substring(i + 1); int h = q.IndexOf('#'); return h >= 0 ? q.Substring(0, h) : q; } }
        public string Fragment { get { int i = uriString.IndexOf('#'); return i < 0 ? null : Decode(uriString.Substring(i + 1)); } }
        public IList<string> PathSegments => (Path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();


        public override string ToString() => uriString;
        public override bool Equals(object obj) => obj is Uri u && u.uriString == uriString;
        public override int GetHashCode() => uriString.GetHashCode();
    }

    public enum ConnectivityType { None = -1, Mobile = 0, Wifi = 1, Ethernet = 9 }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(ConnectivityType type, bool connected) { Type = type; IsConnected = connected; }
        public ConnectivityType Type { get; }
        public bool IsConnected { get; }
    }

    // The machine stands for a phone on Wi-Fi: connected whenever it has a network; ANDROID_NETWORK=mobile puts it on mobile data.
    public class ConnectivityManager : Java.Lang.Object
    {
        public ConnectivityManager() { }

        public NetworkInfo ActiveNetworkInfo =>
            System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
                ? new NetworkInfo(Environment.GetEnvironmentVariable("ANDROID_NETWORK") == "mobile" ? ConnectivityType.Mobile : ConnectivityType.Wifi, true) : null;

    }
}
