/*
 * Converts devices between contract and model, delegating the type mapping to the one
 * DeviceTypeConverter created in the constructor. Toward the model, the type comes from the
 * contract's GetDeviceType. Toward the contract, the mapped type decides which contract subclass
 * is built.
 */
using Shared.MivaLin.Contracts.Model;


namespace Shared.MivaLin.Contracts.Converters
{
	public class DeviceConverter
	{
	    private DeviceTypeConverter deviceTypeConverter;
		public DeviceConverter() {
            deviceTypeConverter = new DeviceTypeConverter();
		}

		public Device convert(DeviceContract contract) {

		    DeviceType deviceType = deviceTypeConverter.convert(contract.GetDeviceType());

            // A contract with no id gets the default value of the id's type through
            // GetValueOrDefault.
            return new Device(contract.id.GetValueOrDefault(), contract.uuid, contract.appVersion, contract.customerId, deviceType);
		}

        public DeviceContract convert(Device device)
        {
            DeviceTypeContract deviceTypeContract = deviceTypeConverter.convert(device.deviceType);

            switch (deviceTypeContract)
            {
                case DeviceTypeContract.iOS:
                    // Every branch passes the same fields in the same order, with null as the
                    // third argument; only the contract subclass differs.
                    return new IosDeviceContract(device.id, device.uuid, null, device.appVersion, device.customerId);
                case DeviceTypeContract.Android:
                    return new AndroidDeviceContract(device.id, device.uuid, null, device.appVersion, device.customerId);
                case DeviceTypeContract.Zebra:
                    return new ZebraDeviceContract(device.id, device.uuid, null, device.appVersion, device.customerId);
                default:
                    return new DeviceContract(device.id, device.uuid, null, device.appVersion, device.customerId);
            }
        }
	}
}
