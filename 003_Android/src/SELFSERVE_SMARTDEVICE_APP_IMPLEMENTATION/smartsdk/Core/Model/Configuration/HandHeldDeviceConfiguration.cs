/*
 * Holds a single handheld-device setting, whether automatic updates are allowed. It maps to
 * allowAutomaticUpdates on the wire, and Serialize and Deserialize write and read it as one
 * boolean.
 */
using System.Runtime.Serialization;

namespace Shared
{
	[DataContract(Name = "HandHeldDeviceConfiguration", Namespace = "mivalin.ws_1_2")]
	public class HandHeldDeviceConfiguration : ISerializable, IDeserializable<HandHeldDeviceConfiguration>
	{
		[DataMember(Name = "allowAutomaticUpdates")]
		public bool allowAutomaticUpdates { get; set; }
		/// <summary>
		/// Leaves the flag false.
		/// </summary>
		public HandHeldDeviceConfiguration() {}

		public HandHeldDeviceConfiguration(bool allowAutomaticUpdates)
        {
			this.allowAutomaticUpdates = allowAutomaticUpdates;
		}

		public void Serialize(ISerializer serializer, int flags)
		{
			serializer.WriteBoolean(allowAutomaticUpdates);
		}

		public void Deserialize(IDeserializer deserializer)
		{
			allowAutomaticUpdates = deserializer.ReadBoolean();
		}
	}
}
