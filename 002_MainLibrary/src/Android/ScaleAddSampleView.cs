/*
 * Shows a weight read from a remote scale and lets the user add it as a sample. Initialize
 * inflates the layout, caches the views and resolves the scale sampler. Attaching to the window
 * wires the confirm button to the scale and starts continuous weight reading. The base class
 * drives the protected overrides that restyle the weight text, toggle the button and set its
 * label. Initialize must run before attach, because the attach step uses the views and remoteScale
 * it sets.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Content.PM;
using Android.Support.V4.Content;

using com.mivalin.Sampling.MobileScale.core;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.Sampling.MobileScale
{
	public class ScaleAddSampleView : MobileScaleAddSampleView, IAndroidAddSampleView, IScaleAddSampleView
	{
		private Context context;
		private SmartScalableTextView weightTextView;
		private SmartScalableTextView addSampleButton;

		private ViewGroup containerView;

		private float weightTextSize;

		private SafeClickImposer safeClickImposer;

		public void Initialize (Context context, ViewGroup root)
		{
			containerView = LayoutInflater.FromContext (context).Inflate (Resource.Layout.scale_add_sample_view, root) as RelativeLayout;

			weightTextView = containerView.FindViewById<SmartScalableTextView> (Resource.Id.weightTextView);
			addSampleButton = containerView.FindViewById<SmartScalableTextView> (Resource.Id.addSampleButton);

			// The inflated text size is kept so SetWeightText can restore it on every update.
			weightTextSize = weightTextView.TextSize;

			this.context = context;

			remoteScale = SmartResolver.GetInstance<IRemoteScaleSampler> ();

			FontsManager.Instance.overrideFonts (new List<View> { weightTextView, addSampleButton }, false);
		}

		public override void OnAttachedToWindow ()
		{
			safeClickImposer = new SafeClickImposer ();
			safeClickImposer.Impose (addSampleButton, () => {
				remoteScale.ConfirmButtonClicked ();
			});

			base.OnAttachedToWindow ();

			// Scale callbacks reach the UI thread through Post on the weight view. The second
			// callback adds the currently displayed text as the sample and is skipped when no
			// delegate is set.
			remoteScale.Initialize(action => weightTextView.Post(action), () => viewDelegate?.AddSample (this.GetSample (), null));
			remoteScale.GetWeightContinuously ();

		}

		public override void OnDetachedFromWindow ()
		{
			base.OnDetachedFromWindow ();

			// A new imposer is created on every attach, so it is disposed and cleared here to
			// avoid stacking them.
			this.safeClickImposer?.Dispose ();
			this.safeClickImposer = null;
		}

		private string GetSample ()
		{
			return this.weightTextView.Text;
		}

		protected override void SetWeightTextStyle (bool isError)
		{
			int textWeightColor = isError ? Resource.Color.scaleConnectionError : Resource.Color.scaleWeightTextColor;
			weightTextView.SetTextColor (new Color (ContextCompat.GetColor (context, textWeightColor)));

			FontsManager.Instance.overrideFont (weightTextView, isError);
		}

		protected override void SetConfiramationEnabled (bool enabled)
		{
			var oldValue = addSampleButton.Enabled;

			// An unchanged state returns early, so the menu is refreshed only on a real toggle.
			if (enabled == oldValue)
				return;
			
			this.addSampleButton.Enabled = enabled;
			this.addSampleButton.Alpha = enabled ? 1f : 0.4f;

			this.viewDelegate.MenuUpdated (this.GetMenuComponents ());
		}

		protected override void SetWeightText (string text)
		{
			weightTextView.TextSize = weightTextSize;

			System.Text.RegularExpressions.Regex numericRegex = new System.Text.RegularExpressions.Regex (@"^\d*[\.|\,|\ ]?\d*$");
			string reformatted = text;
			// Only text made of digits with at most one separator character, such as "12,5", is
			// converted to the current unit.
			if (numericRegex.IsMatch (text)) {

				//By doing GetDisplayableWeight will use the unit of the UnitOfMeasureUtils MivaLinUnit so it will be correct
				//if it is digital, or even in the case it is analog have several units and the one selected currently it is not the kilograms.
				text = UnitOfMeasureUtils.GetDisplayableWeight ((double)Shared.MivaLin.Views.Converters.SmartCurrency.SmartDecimalParse(text), UnitOfMeasure.Gr);
				reformatted = this.viewDelegate?.ReformatWeight (text); 
			}

			// Falls back to the converted text when there is no delegate or its reformat is empty.
			// Non-numeric text, such as an error message, is shown as given.
			this.weightTextView.Text = string.IsNullOrEmpty(reformatted) ? text : reformatted;
		}

		protected override void SetConfirmButtonText (string key)
		{
			this.addSampleButton.Key = key;
		}
	}
}
