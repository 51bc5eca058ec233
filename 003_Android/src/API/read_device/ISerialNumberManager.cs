/*
 * Returns an optional profile pair of a string key and a string array, plus a device identifier
 * string.
 */
using System.Collections.Generic;

namespace com.mivalin.devices.api
{
    public interface ISerialNumberManager
    {
        KeyValuePair<string, string[]>? getProfile();
        string RetrieveDeviceIdentifier();
    }
}
