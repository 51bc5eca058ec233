/*
 * Extends the base Android early setup so that the resolver can also create a new
 * SmartBluetoothDevice for IDeserializable<SmartBluetoothDevice>.
 */
using com.mivalin.devices.scale.api;
using Shared;

namespace com.mivalin.android.Sampling.MobileScale
{
	public class SamplingBluetoothAndroidEarlySetup : SamplingAndroidEarlySetup
	{
		protected override void RegisterDeserializables ()
		{
			base.RegisterDeserializables ();

			SmartResolver.RegisterType<IDeserializable<SmartBluetoothDevice>>(() => { return new SmartBluetoothDevice(); });
		}
	}
}
