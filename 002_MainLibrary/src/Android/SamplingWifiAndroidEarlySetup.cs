/*
 * Extends the base Android early setup so that the resolver can also create a new SmartWifiDevice
 * for IDeserializable<SmartWifiDevice>.
 */
using com.mivalin.devices.scale.api;
using Shared;

namespace com.mivalin.android.Sampling.MobileScale
{
	public class SamplingWifiAndroidEarlySetup : SamplingAndroidEarlySetup
	{
		protected override void RegisterDeserializables ()
		{
			base.RegisterDeserializables ();

			SmartResolver.RegisterType<IDeserializable<SmartWifiDevice>>(() => { return new SmartWifiDevice(); });
		}
	}
}
