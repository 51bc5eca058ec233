/*
 * Reports every Android device as a mobile device type.
 */
using Shared;

namespace com.mivalin.android.core
{
    public class AndroidDeviceProperties : IMobileDeviceProperties
    {
        /// <summary>
        /// Virtual so subclasses can report another type.
        /// </summary>
        public virtual DeviceType getDeviceType()
        {
            return DeviceType.Mobile;
        }
    }
}
