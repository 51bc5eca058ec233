// Stand-in for the Android platform: Java.Net connection types and network exceptions, as plain C#.
using System;

namespace Java.Net
{
    public class SocketException : Java.IO.IOException
    {
        public SocketException() { }
        public SocketException(string message) : base(message) { }
    }

    public class ConnectException : SocketException
    {
        public ConnectException() { }
        public ConnectException(string message) : base(message) { }
    }

    public class UnknownHostException : Java.IO.IOException
    {
        public UnknownHostException() { }
        public UnknownHostException(string message) : base(message) { }
    }

    public abstract class URLConnection : Java.Lang.Object
    {
        protected URLConnection(Uri url) { Url = url; }
        public Uri Url { get; }
    }

    public abstract class HttpURLConnection : URLConnection
    {
        protected HttpURLConnection(Uri url) : base(url) { }
    }
}
