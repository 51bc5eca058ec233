/*
 * Displays a box's live weight and image and lets the operator request a weight reading or reset
 * the scale. The weight and image are bound one-way from the view model in LoadView. The weight
 * goes through the LiveWeight property, whose setter formats it in kilograms into the text view.
 * An observer is registered on the view model's finish action in OnCreate and removed in
 * OnDestroy. When that action fires, the observer closes the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views.Animations;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;
using System;

namespace com.mivalin.android.core.admin
{
    [Activity(Label = "OperatorBoxView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OperatorBoxView : MenuableActivity<OperatorBoxViewModel>
    {
        private SmartScalableTextView resetScaleBtn;
        private ImageView getWeightBtn;
        private SmartImageView image;
		private Shared.MivaLin.Observer<Action> finishActivityActionObserver;
        private TextView weightTextView;

        /// <summary>
        /// The getter reads the view model, while the setter writes only to the label; the binding
        /// uses the setter to show each new value.
        /// </summary>
        public double LiveWeight
        {
            get { return ViewModel.waveModelInspector.LiveWeight; }
            // The value is formatted in kilograms using the display-format string for that unit.
            set { weightTextView.Text = string.Format(UnitOfMeasureUtils.GetFormattableWeightWithUomString(UnitOfMeasure.Kg), UnitOfMeasureUtils.GetDisplayableWeight(value, UnitOfMeasure.Kg)); }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();
            overrideFonts(false);

            weightTextView = FindViewById<TextView>(Resource.Id.weightTextView);
            getWeightBtn = FindViewById<ImageView>(Resource.Id.getWeightBtn);
            resetScaleBtn = FindViewById<SmartScalableTextView>(Resource.Id.resetScaleBtn);
            image = FindViewById<SmartImageView>(Resource.Id.image);
            safeClickImposer.Impose(getWeightBtn, GetLiveWeight);
            safeClickImposer.Impose(resetScaleBtn, ResetScale);
            // The observer is kept so that OnDestroy can unregister the same instance.
            finishActivityActionObserver = ViewModel.finishAction?.RegisterObserver(new Shared.MivaLin.Observer<Action>(null, finishView));
        }

        protected override void LoadView()
        {
            base.LoadView();
            this.CreateBinding(this).For(v => v.LiveWeight).To<OperatorBoxViewModel>(vm => vm.waveModelInspector.LiveWeight).Apply();
            this.CreateBinding(image).For(v => v.RawImage).To<OperatorBoxViewModel>(vm => vm.waveModelInspector.LiveImage).Apply();
        }

        protected override void OnDestroy()
        {
            // Unregistering first stops the view model from calling Finish on a destroyed
            // activity.
            ViewModel.finishAction?.UnregisterObserver(finishActivityActionObserver);
            base.OnDestroy();
        }

        protected override bool CanShowAdminLogin()
        {
            return false;
        }

        protected override void Reload()
        {
            ViewModel.Reload();
        }

        public override void OnBackPressed()
        {
            // A back press is handled only once, and only when the base interception check allows
            // it.
            if (!base.backPressed && onInterceptBackNavigation())
			{
				base.backPressed = true;
				ViewModel.GoBack();
			}
		}

		protected override void OnPause()
		{
			base.OnPause();
			System.GC.Collect();
		}

		protected override int getContentView()
		{
			return Resource.Layout.view_operator_box;
		}

		void ResetScale()
		{
			ViewModel.ResetScale();
		}

		void GetLiveWeight()
        {
            ViewModel.GetLiveWeight();

			var useAnimations = ViewModel.GetUnmutableAttributes().useAnimations;
			// The animation runs only when the attributes enable animations and the SDK is above
			// Lollipop.
			var useAnimation = useAnimations && VersionCheck.IsVersionSdkAbove(BuildVersionCodes.Lollipop);
			if (useAnimation)
			{
				// 1080 degrees is three full turns around the button's centre, played at constant
				// speed over 1000 ms.
				var anim = new RotateAnimation(0, 1080, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f)
				{
					Duration = 1000,
					Interpolator = new LinearInterpolator(),
				};
				getWeightBtn.StartAnimation(anim);
			}
		}

		private void finishView(Action finishAction) 
		{
			this.Finish();
		}
	}
}
