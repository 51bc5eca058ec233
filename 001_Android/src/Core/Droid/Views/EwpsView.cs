/*
 * A portrait-locked Android activity that explains a failed validation: it reads the
 * EwpsValidationReason once from the view model, shows a matching image and a title and
 * description chosen by text key, and styles the try-again button according to that reason.
 * OnCreate first caches the view references in fields, because setValidationReason and setButtons
 * dereference them right after. Both buttons send the user to ViewModel.GoBack or ViewModel.Retry.
 * The activity also acts as delegate for its own header, supplying title type, gravity and menu
 * icon, and binds the totals header's three price fields to the view model until OnDestroy clears
 * the bindings. Back presses reach GoBack at most once through the backPressed flag.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using System;
using Shared.MivaLin.Views;
using Android.Content;

namespace com.mivalin.android.core
{
	[Activity(Label = "EwpsView", ScreenOrientation = ScreenOrientation.Portrait)]
	public class EwpsView : MenuableActivity<EwpsViewModel>, HeaderViewDelegate, HeaderControlDelegate
	{
        /// <summary>
        /// These view fields are filled only in OnCreate and are read by the reason and button
        /// setup that follows.
        /// </summary>
        private SmartScalableTextView titleTextView;
        private SmartScalableTextView reasonTitleTextView;
        private SmartScalableTextView reasonDescriptionTextView;
        private ImageView reasonImageView;
        private Button backToOrderButton;
        private Button tryAgainButton;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            overrideFonts(false);

            // All the lookups must run before setValidationReason and setButtons, which use these
            // fields directly.
            this.titleTextView = FindViewById<SmartScalableTextView > ( Resource.Id.titleTextView );
            this.reasonTitleTextView = FindViewById<SmartScalableTextView > ( Resource.Id.reasonTitleTextView );
            this.reasonDescriptionTextView = FindViewById<SmartScalableTextView > ( Resource.Id.reasonDescriptionTextView );
            this.reasonImageView = FindViewById<ImageView > ( Resource.Id.reasonImageView );
            this.backToOrderButton = FindViewById<Button > ( Resource.Id.backToOrderButton );
            this.tryAgainButton = FindViewById<Button > ( Resource.Id.tryAgainButton );
            // The title view gets a second overrideFonts call with true after the general call
            // with false.
            overrideFonts(true, titleTextView);

            setHeader ();
            // The reason is read a single time, so the screen does not update if the view model's
            // reason changes later.
            EwpsValidationReason validationReason = ViewModel.getEwpsReason ();
            setValidationReason ( validationReason );
            setButtons ( validationReason );
        }

        private void setHeader ()
        {
            HeaderView header = FindViewById<HeaderView > ( Resource.Id.ewpsHeaderLayout );
            header.viewDelegate = this;
            header.controlDelegate = this;
        }
        /// <summary>
        /// Only calls the base implementation and adds nothing.
        /// </summary>
        protected override void LoadView()
        {
            base.LoadView();
        }
        

        /// <summary>
        /// Each reason maps to one image and two text keys; for example MoreWeight gives the
        /// over-weight scale image with the overWeightReasonTitle and overWeightReasonDescription
        /// keys, while NumberOfValidationsExceeds gives the attendant image with its own keys. The
        /// title and description views are then cast to SmartTextView to set the keys.
        /// </summary>
        private void setValidationReason(EwpsValidationReason validationReason)
        {
            int reasonImageRes;
            string reasonTitleKey, reasonDescriptionKey;
            switch (validationReason)
            {
                case EwpsValidationReason.MoreWeight:
                    reasonImageRes = Resource.Drawable.ewps_scale_over_weight_image;
                    reasonTitleKey = "overWeightReasonTitle";
                    reasonDescriptionKey = "overWeightReasonDescription";
                    break;
                case EwpsValidationReason.LessWeight:
                    reasonImageRes = Resource.Drawable.ewps_scale_under_weight_image;
                    reasonTitleKey = "underWeightReasonTitle";
                    reasonDescriptionKey = "underWeightReasonDescription";
                    break;
                case EwpsValidationReason.NumberOfValidationsExceeds:
                    reasonImageRes = Resource.Drawable.ewps_attendant_image;
                    reasonTitleKey = "numberOfValidationExceedsTitle";
                    reasonDescriptionKey = "numberOfValidationExceedsDescription";
                    break;
                // EwplId shares the default branch, so it and any unlisted reason get the
                // attendant image and the failedValidation keys.
                case EwpsValidationReason.EwplId:
                default:
                    reasonImageRes = Resource.Drawable.ewps_attendant_image;
                    reasonTitleKey = "failedValidationReasonTitle";
                    reasonDescriptionKey = "failedValidationReasonDescription";
                    break;
            }
            ( this.reasonTitleTextView as SmartTextView ).Key = reasonTitleKey;
            ( this.reasonDescriptionTextView as SmartTextView ).Key = reasonDescriptionKey;
            // The image is set after both text keys, from the resource chosen in the switch.
            this.reasonImageView.SetImageResource ( reasonImageRes );
        }
        private void setButtons(EwpsValidationReason validationReason)
        {
            // Both click handlers are attached for every reason; the reason changes only the
            // try-again background below.
            this.safeClickImposer.Impose(this.backToOrderButton, this.ViewModel.GoBack);
            this.safeClickImposer.Impose(this.tryAgainButton, this.ViewModel.Retry);

            int tryAgainBackgroundRes;
            // For example, NumberOfValidationsExceeds selects the grey try-again drawable, and
            // MoreWeight, LessWeight or EwplId select the clickable one.
            if (validationReason == EwpsValidationReason.NumberOfValidationsExceeds)
            {
                tryAgainBackgroundRes = Resource.Drawable.ewps_grey_try_again_button;
            }
            else
            {
                tryAgainBackgroundRes = Resource.Drawable.ewps_clickable_try_again_button;
            }
            this.tryAgainButton.SetBackgroundResource ( tryAgainBackgroundRes );
        }

        public override void OnBackPressed()
        {
            // A press is ignored if one was already handled or if onInterceptBackNavigation
            // returns false; base.OnBackPressed is never called.
            if ( backPressed || !onInterceptBackNavigation () )
            {
                return;
            }
            // The flag is set before GoBack and never reset here, so later presses are dropped.
            backPressed = true;
            ViewModel.GoBack ();
        }

        protected override void OnPause()
        {
            base.OnPause ();
            // Forces a full managed garbage collection on every pause.
            GC.Collect ();
        }

        protected override void OnDestroy()
        {
            // Bindings from onTotalsHeaderAttached are released before the base teardown.
            this.ClearAllBindings ();
            base.OnDestroy ();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_failed_validation;
        }

        public bool ShouldShowSeparators()
        {
            return false;
        }

        public Shared.MivaLin.Views.Header.HeaderViewTitleType GetTitleType()
        {
            // The title type comes from the resolved IEwpsViewTotalsFlag on each call.
            return SmartResolver.GetInstance<Shared.MivaLin.Views.IEwpsViewTotalsFlag>().getTitleType();
        }
        public string GetMenuControlResource()
        {
            // Returns the menu drawable's integer id as a decimal string.
            return Resource.Drawable.main_menu.ToString ();
        }

        public GravityFlags GetTitleGravity()
        {
            // Center already includes horizontal centering, so the title is centered both ways.
            return GravityFlags.CenterHorizontal | GravityFlags.Center;
        }

        public System.Collections.Generic.List<HeaderComponent> getHeaderComponents()
        {
            // Null means no extra header components for this screen.
            return null;
        }

        public void onTotalsHeaderAttached(IHeaderView totalsHeader)
        {
            // The VAT-included total follows Price, the VAT-excluded total follows
            // TotalGrossPrice, and the discount follows TotalReductionPrice.
            this.CreateBinding(totalsHeader)
                .For(header => header.TotalVatIncludedPrice)
                .To<EwpsViewModel>(vm => vm.Price)
                .Apply();

            this.CreateBinding(totalsHeader)
                .For(header => header.TotalVatExcludedPrice)
                .To<EwpsViewModel>(vm => vm.TotalGrossPrice)
                .Apply();

            this.CreateBinding(totalsHeader)
                .For(header => header.TotalDiscount)
                .To<EwpsViewModel>(vm => vm.TotalReductionPrice)
                .Apply();
        }
        public void OnHeaderMenuPressed(ViewStates? state = null)
        {
            // The menu opens whatever state value is passed.
            this.openMenu ();
        }
        
        /// <summary>
        /// Title taps have no effect.
        /// </summary>
        public void OnHeaderTitlePressed() {}
    }
}
