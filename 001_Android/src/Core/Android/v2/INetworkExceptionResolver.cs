/*
 * Tells whether an exception is a network one and maps it to a general error code.
 */
using System;

namespace Shared
{
    public interface INetworkExceptionResolver
    {
        bool checkIfIsNetworkException(Exception exception);

        int getGeneralSmartExceptionCode(Exception exception);
    }
}
