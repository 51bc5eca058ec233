/*
 * Provides a shared base for remote-device inspectors, holding the currently connected device.
 * Assigning the property raises a change notification, but Reset clears the field directly without
 * one. Save and restore are empty, so the connected device is not persisted. KeepDeviceConnection
 * returns false unless a subclass overrides it.
 */
using Shared;

using com.mivalin.devices.scale.api;

namespace com.mivalin.Sampling.core
{
    public abstract class DeviceModelInspectorBase : BaseLifecycleModelInspector, IRemoteDeviceModelInspector
    {
        public abstract void Exit();

        IRemoteDevice _connectedDevice;
        public IRemoteDevice ConnectedDevice
        {
            get { return _connectedDevice; }
            set { _connectedDevice = value; RaisePropertyChanged(() => ConnectedDevice); }
        }

        public virtual bool KeepDeviceConnection()
        {
            return false;
        }

        public void Reset()
        {
            // Writing the backing field skips RaisePropertyChanged, so observers are not notified.
            _connectedDevice = null;
        }

        #region implemented abstract members of BaseModelInspector

        protected override void OnRestoreState(IDeserializer deserializer)
        {
        }

        protected override void OnSaveState(ISerializer serializer, int flags)
        {
        }

        #endregion
    }
}
