/*
 * Serializes a handheld device configuration as a data contract with one nullable flag,
 * allowAutomaticUpdates, set through the constructor.
 */
using System.Runtime.Serialization;

namespace Shared
{
	[DataContract(Name = "HandHeldDeviceConfiguration", Namespace = "mivalin.ws_1_2")]
	public class HandHeldDeviceConfigurationContract
	{
		[DataMember(Name = "allowAutomaticUpdates")]
		public bool? allowAutomaticUpdates { get; set; }

		public HandHeldDeviceConfigurationContract(
			bool? allowAutomaticUpdates)
		{
			this.allowAutomaticUpdates = allowAutomaticUpdates;
			
		}
	}
}
