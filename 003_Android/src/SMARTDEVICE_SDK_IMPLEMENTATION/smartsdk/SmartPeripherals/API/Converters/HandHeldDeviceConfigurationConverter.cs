/*
 * Converts the handheld-device setting between its wire contract and the model in both directions,
 * passing null through as null.
 */
using System;

namespace Shared
{
	public class HandHeldDeviceConfigurationConverter
	{
		public HandHeldDeviceConfiguration Convert(HandHeldDeviceConfigurationContract hhdConfigContract)
		{
			if (hhdConfigContract != null)
			{
				// An absent allowAutomaticUpdates becomes false.
				return new HandHeldDeviceConfiguration(
					hhdConfigContract.allowAutomaticUpdates.GetValueOrDefault());
			}

			return null;
		}

        public HandHeldDeviceConfigurationContract Convert(HandHeldDeviceConfiguration hhdConfig)
        {
            if (hhdConfig == null)
            {
                return null;
            }

            // The model's boolean is passed to the contract unchanged.
            return new HandHeldDeviceConfigurationContract(hhdConfig.allowAutomaticUpdates);
        }
    }
}
