/*
 * Checks whether a host answers a ping. Ping sends it on a background task and reports true only
 * on success. Dispose reports false when no success was recorded, then releases the Ping.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace com.mivalin.android.Sampling.MobileScale
{
	public class Pinger : Shared.IPinger
	{
		private Ping ping;
		private Action<bool> callback;
		private bool success;

		public void Ping (string host, Action<bool> callback)
		{
			this.ping = new Ping ();
			this.callback = callback;
			Task.Run (() => {
				try
				{
					var reply = this.ping.Send(host);
					if(reply.Status == IPStatus.Success)
					{
						this.success = true;
						callback?.Invoke(true);
					}
				}
				catch {}
			});
		}

		public void Dispose ()
		{
			if(!this.success)
				this.callback?.Invoke(false);

			this.ping.Dispose();
			this.ping = null;
		}
	}
}
