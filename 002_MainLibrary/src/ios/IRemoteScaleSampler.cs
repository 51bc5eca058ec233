/*
 * Contract for sampling weight from a remote scale. Observable properties expose the formatted
 * weight and the button states. Initialize supplies a main-thread dispatcher and the add-sample
 * action. The methods start continuous reading, stop it, reset the scale and confirm.
 */
using System;

using Shared;
using Shared.MivaLin;

namespace com.mivalin.Sampling.MobileScale.core
{
	public interface IRemoteScaleSampler
	{
		ObservableProperty<string> FormattedWeight { get; set; }
		ObservableProperty<string> ConfirmButtonTextKey { get; set; }
		ObservableProperty<bool> EnableConfirmation { get; set; }
		ObservableProperty<bool> IsErrorText { get; set; }
		ObservableProperty<bool> SetZeroWeightEnabled { get; set; }
		bool EnableReset { get; set; }

		void Initialize (Action<Action> invokeOnMainThread, Action addSampleAction);

		void GetWeightContinuously ();
		void Stop ();

		void ResetScale ();

		void ConfirmButtonClicked ();
	}
}
