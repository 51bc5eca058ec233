/*
 * App update contract. Initialize registers callbacks for update-check results, progress and
 * completion, and Update takes an app URL.
 */
using System;

namespace com.mivalin.devices.api
{
	public interface IAppUpdater
	{
		bool IsAppUpdating { get; set; }

		void Initialize(Action<int, bool, string, string> onUpdateCheckCompleted, Action<int> onProgress, Action<bool> OnCompleted);
		void Update(string appUrl);
	}
}
