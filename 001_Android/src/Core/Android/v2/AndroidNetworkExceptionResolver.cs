/*
 * Classifies exceptions for shared networking code: one method flags connection failures, and the
 * other maps a failed AEAD tag check to a numeric code.
 */
using Javax.Crypto;
using Java.Net;
using Shared;
using System;

namespace com.mivalin.android.core
{
    public class AndroidNetworkExceptionResolver : INetworkExceptionResolver
    {
        public bool checkIfIsNetworkException(Exception exception)
        {
            // ConnectException is matched only as the inner exception, while the other two types
            // are matched on the exception itself.
            if (exception.InnerException is ConnectException
                || exception is SocketException
                || exception is UnknownHostException)
            {
                return true;
            }
            return false;
        }

        public int getGeneralSmartExceptionCode(Exception exception)
        {
            if (exception is AEADBadTagException)
            {
                // The shared HTTP client is cleared before the code is returned; any other
                // exception yields 0 and clears nothing.
                SmartHttpClient.Instance.clear();
                return 80401;
            }

            return 0;
        }
    }
}
