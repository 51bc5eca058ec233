/*
 * Maps device types between the contract and model enums, pairing iOS, Android and Zebra by name
 * in both directions. Any other value, in either direction, becomes Android, so each method
 * returns one of those three.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
	public class DeviceTypeConverter
	{
		public DeviceType convert(DeviceTypeContract contract) {

            switch (contract)
            {
                case DeviceTypeContract.iOS:
                    return DeviceType.iOS;
                case DeviceTypeContract.Android:
                    return DeviceType.Android;
                case DeviceTypeContract.Zebra:
                    return DeviceType.Zebra;
                // A contract value with no case here is treated as Android.
                default:
                    return DeviceType.Android;
            }
		}

        public DeviceTypeContract convert(DeviceType contract)
        {
            switch (contract)
            {
                case DeviceType.iOS:
                    return DeviceTypeContract.iOS;
                case DeviceType.Android:
                    return DeviceTypeContract.Android;
                case DeviceType.Zebra:
                    return DeviceTypeContract.Zebra;
                default:
                    return DeviceTypeContract.Android;

            }
        }
	}
}
