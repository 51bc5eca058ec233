/*
 * An Android screen where the user gives a star rating and a comment, then either opens the
 * invoice or finishes. OnCreate looks up the views and wires up the header delegates, the comment
 * listener and the two buttons. LoadView binds the rating bar and the text field to the view
 * model's rateModelInspector. While the screen is resumed, rating changes go to
 * ViewModel.updateRating, and every comment edit goes to ViewModel.commentTextChanged. When the
 * totals header attaches, it gets a title key and a binding to the view model's Price.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using Shared;
using Shared.MivaLin.Views.Header;
using Android.Text;

namespace com.mivalin.android.core
{
    [Activity(Label = "RateYourExperienceView", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class RateYourExperienceView : MenuableActivity<RateYourExperienceViewModel>, HeaderViewDelegate, HeaderControlDelegate
    {
        private SmartEditText editText;
        private RatingBar ratingBar;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            editText = FindViewById<SmartEditText>(Resource.Id.rateEditText);
            ratingBar = FindViewById<RatingBar>(Resource.Id.rateRatingBar);
            var viewInvoiceButton = FindViewById<SmartButton>(Resource.Id.rateViewInvoiceButton);
            var finishButton = FindViewById<SmartButton>(Resource.Id.rateFinishButton);
            var headerView = FindViewById<HeaderView>(Resource.Id.topHeader);
            var rateTitleTextView = FindViewById<SmartScalableTextView>(Resource.Id.rateTitleTextView);
            var cardViewTitle = FindViewById<SmartScalableTextView>(Resource.Id.rateCardViewTitleTextView);

            headerView.viewDelegate = this;
            headerView.controlDelegate = this;

            // The lambda reads editText.Text each time it fires, so the view model always gets the
            // full current text rather than only the changed part.
            editText.AddTextChangedListener(new OnEditTextChangeListener(() => ViewModel.commentTextChanged(editText.Text)));

            setButtons(finishButton, viewInvoiceButton);

            FontsManager.Instance.overrideFonts(new List<View>()
            {
                viewInvoiceButton,
                finishButton,
                rateTitleTextView,
                cardViewTitle
            }, true);
        }

        protected override void LoadView()
        {
            base.LoadView();

            // Both bindings use the ratingBar and editText fields, so those fields must already be
            // set from OnCreate when this runs.
            this.CreateBinding(ratingBar)
                .For(r => r.Rating)
                .To<RateYourExperienceViewModel>(vm => vm.rateModelInspector.stars)
                .Apply();

            this.CreateBinding(editText)
                .For(et => et.Text)
                .To<RateYourExperienceViewModel>(vm => vm.rateModelInspector.comment)
                .Apply();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Subscribing here and unsubscribing in OnPause pairs each += with a -=, so the
            // handler is attached only once per resumed period and is not stacked by repeated
            // resumes.
            ratingBar.RatingBarChange += onRatingChanged;
        }

        protected override void OnPause()
        {
            base.OnPause();
            ratingBar.RatingBarChange -= onRatingChanged;
        }

        public void onRatingChanged(object o, EventArgs e)
        {
            // The value comes from ratingBar.Rating rather than from the event arguments, so the
            // view model always gets the bar's current value.
            ViewModel.updateRating(ratingBar.Rating);
        }

        void setButtons(SmartButton finishButton, SmartButton viewInvoiceButton)
        {
            // Both buttons go through safeClickImposer, and their actions only forward to view
            // model commands.
            safeClickImposer.Impose(viewInvoiceButton, goToInvoiceView);
            safeClickImposer.Impose(finishButton, finishButtonClicked);
        }

        private void goToInvoiceView()
        {
            ViewModel.goToViewInvoice();
        }

        private void finishButtonClicked()
        {
            ViewModel.finishButtonClicked();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_rate_your_experience;
        }
        #region HeaderMenuDelegate

        public void OnHeaderMenuPressed(ViewStates? state = null)
        {
            openMenu();
        }

        public void OnHeaderTitlePressed() { }

        public bool ShouldShowSeparators()
        {
            return false;
        }

        public HeaderViewTitleType GetTitleType()
        {
            return HeaderViewTitleType.Text;
        }

        public string GetMenuControlResource()
        {
            // The drawable id is an int, so the resource is passed on as its decimal text form.
            return Resource.Drawable.main_menu.ToString();
        }

        public GravityFlags GetTitleGravity()
        {
            return GravityFlags.Center;
        }

        public List<HeaderComponent> getHeaderComponents()
        {
            return null;
        }

        public void onTotalsHeaderAttached(IHeaderView totalsHeader)
        {
            // The title key is set first, and then the header's TotalVatIncludedPrice is bound to
            // ViewModel.Price.
            totalsHeader.TitleKey = "rateHeaderTitle";
            this.CreateBinding(totalsHeader)
            .For(t => t.TotalVatIncludedPrice)
            .To<RateYourExperienceViewModel>(vm => vm.Price)
            .Apply();
        }
        #endregion
    }
}
