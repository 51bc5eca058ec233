/*
 * Disposable pinger that pings a host and reports the outcome to a bool callback.
 */
using System;

namespace Shared
{
    public interface IPinger : IDisposable
    {
        void Ping(string host, Action<bool> callback);
    }
}
