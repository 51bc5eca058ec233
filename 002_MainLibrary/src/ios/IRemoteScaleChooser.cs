/*
 * Contract for choosing a remote scale: Initialize supplies a main-thread dispatcher, and scan
 * clicks are reported afterwards.
 */
using System;

namespace com.mivalin.Sampling.MobileScale.core
{
	public interface IRemoteScaleChooser
	{
		void Initialize (Action<Action> invokeOnMainThread);

		void ScanButtonClicked ();
	}
}
