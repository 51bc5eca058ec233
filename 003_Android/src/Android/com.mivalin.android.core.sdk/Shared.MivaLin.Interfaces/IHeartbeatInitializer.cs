/*
 * Starts heartbeats; support is read through supported and changed through setIsSupported.
 */
using System;

namespace Shared.MivaLin.Interfaces
{
    public interface IHeartbeatInitializer
    {
        Boolean supported { get; }

        void start();

        void setIsSupported(Boolean isSupported);

    }
}
