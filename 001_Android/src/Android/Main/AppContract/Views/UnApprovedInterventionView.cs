/*
 * Shows the unapproved-intervention screen, whose approve button asks the view model to check the
 * intervention. While the check runs, the screen greys out its texts and animates a "checking
 * approval" label until the view model stops loading. changeVisibility switches between these two
 * states and sets the finishedCheckingApprovals flag, which the background animation loop polls to
 * know when to stop. The nav bar binds the total to the view model's Price. A back press that
 * onInterceptBackNavigation allows closes the task only if a second one follows within 1.5
 * seconds.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core {

    [Activity(Label = "UnApprovedInterventionView",
            ScreenOrientation = ScreenOrientation.Portrait)]
    public class UnApprovedInterventionView: sdk.MenuableActivity<UnApprovedInterventionsViewModel> {

        /// <summary>
        /// Written by changeVisibility on the UI thread and read by the animateText loop on a
        /// thread-pool thread; false means a check is running and the dots keep animating.
        /// </summary>
        private bool finishedCheckingApprovals = false;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first back press can never count as a double press.
        /// </summary>
        private DateTime lastPressTime;
        private const long doublePressInterval_ms = 1500; // In milliseconds

        private TextView titleTextView;
        private TextView descriptionTextView;
        private TextView checkingApproval;
        private TextView cardViewTitle;
        private TextView approveBtn;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            setNavBar();

            titleTextView = FindViewById<TextView>(Resource.Id.unapprovedInterventionTitleTextView);
            descriptionTextView = FindViewById<TextView>(Resource.Id.unapprovedInterventionCardViewDescription);
            checkingApproval = FindViewById<TextView>(Resource.Id.checkingApproval);
            cardViewTitle = FindViewById<TextView>(Resource.Id.unapprovedInterventionCardViewTitle);

            checkingApproval.Visibility = ViewStates.Invisible;
            approveBtn = FindViewById<sdk.SmartScalableTextView>(Resource.Id.approved);
            // Routes approve clicks through safeClickImposer instead of wiring the Click event
            // directly.
            this.safeClickImposer.Impose(approveBtn, approvedButtonClicked);

            var titleViewsToOverride = new List<View> { approveBtn, titleTextView, cardViewTitle };
            var headerViewsToOverride = new List<View> { checkingApproval, descriptionTextView };
            sdk.FontsManager.Instance.overrideFonts(titleViewsToOverride, true);
            sdk.FontsManager.Instance.overrideFonts(headerViewsToOverride, false);

            checkingApproval.Text = $"{Shared.LanguageUtils.LocalizedString("checkingApproval")}   ";
        }

        protected override void LoadView() {
            base.LoadView();

            var attendantImageContainer = FindViewById<sdk.Controls.BannerView>(Resource.Id.attendantImageContainer);
            var imageContainerBackground = Resources.GetDrawable(Resource.Drawable.validationSuccessBackground);
            attendantImageContainer.init(imageContainerBackground, Resource.Drawable.intervention_attendant_image);

            float bottomMargin = Resources.GetDimension(Resource.Dimension.unapprovedInterventionMargin);
        }

        /// <summary>
        /// The waiting runs inside Task.Run, so the UI thread is not blocked while the view model
        /// is loading.
        /// </summary>
        private async void approvedButtonClicked() {
            changeVisibility(false);
            ViewModel.CheckIntervention();

            // Polling only starts after a one-second sleep, so even a check that ends at once
            // keeps the checking state on screen for at least a second; after that IsLoading is
            // checked every 250 ms.
            await Task.Run(() => {
                System.Threading.Thread.Sleep(1000);
                while (ViewModel.IsLoading)
                    System.Threading.Thread.Sleep(250);

                RunOnUiThread(() => changeVisibility(true));
            });
        }

        /// <summary>
        /// true restores the normal text colour and the approve button and hides the label; false
        /// applies the disabled colour, shows the label in place of the button and starts the
        /// animation.
        /// </summary>
        private void changeVisibility(bool visible) {
            var iVisibleTextColor = ContextCompat.GetColor(this, Resource.Color.unapprovedInterventionTextColor);
            var iHiddenTextColor = ContextCompat.GetColor(this, Resource.Color.unapprovedInterventionDisableTextColor);

            var visibleTextColor = new Android.Graphics.Color(iVisibleTextColor);
            var hiddenTextColor = new Android.Graphics.Color(iHiddenTextColor);

            Android.Graphics.Color currentColor = visible ? visibleTextColor : hiddenTextColor;

            titleTextView.SetTextColor(currentColor);
            cardViewTitle.SetTextColor(currentColor);
            descriptionTextView.SetTextColor(currentColor);

            checkingApproval.Visibility = visible? ViewStates.Invisible : ViewStates.Visible;
            // Looks up the same view already held in approveBtn.
            sdk.SmartScalableTextView approvedTextView = FindViewById<sdk.SmartScalableTextView>(Resource.Id.approved);
            approvedTextView.Visibility = visible? ViewStates.Visible: ViewStates.Invisible;

            finishedCheckingApprovals = visible;
            if(!finishedCheckingApprovals)
                animateText();
        }

        /// <summary>
        /// Resets the label through its Key and then appends one dot every 333 ms on the UI thread;
        /// on the tick after the text reaches "...", the Key is set again, so the dots cycle
        /// through one, two and three.
        /// </summary>
        private async void animateText() {
            var systemVerifyTv = FindViewById<sdk.SmartTextView>(Resource.Id.checkingApproval);
            systemVerifyTv.Key = "checkingApproval";

            await Task.Run(() => {
                while (!finishedCheckingApprovals) {
                    RunOnUiThread(() => {
                        if (systemVerifyTv.Text.Contains("...")) {
                            systemVerifyTv.Key = "checkingApproval";
                        } else
                            systemVerifyTv.Text += ".";
                    });
                    // The flag is checked only between sleeps, so one more tick can run after
                    // changeVisibility(true) has set it.
                    System.Threading.Thread.Sleep(333);
                }
            });
        }

        protected override void setNavBar() {
            base.setNavBar();

            var totalTextView = FindViewById<sdk.SmartCurrencyTextView>(Resource.Id.totalVatIncludedTextView);
            // Keeps the total text view's Currency in step with ViewModel.Price.
            this.CreateBindingSet<UnApprovedInterventionView, UnApprovedInterventionsViewModel>()
                    .Bind(totalTextView).For(rc => rc.Currency).To(ViewModel => ViewModel.Price)
                    .Apply();

            var title = FindViewById<TextView>(Resource.Id.titleTextView);
            title.Visibility = ViewStates.Gone;

            var menuSeparator = FindViewById<View>(Resource.Id.separatorMenu);
            var backSeparator = FindViewById<View>(Resource.Id.separatorBack);

            // The separator visibilities are taken from the top nav bar view's own states.
            menuSeparator.Visibility = topNavBarView.GetMenuSeparatorViewStates();
            backSeparator.Visibility = topNavBarView.GetBackSeparatorViewStates();

            var backLayout = FindViewById<RelativeLayout>(Resource.Id.backLayout);
            backLayout.Visibility = ViewStates.Invisible;

        }

        public override void OnBackPressed() {
            if (!onInterceptBackNavigation())
                return;

            DateTime currentPressTime = DateTime.Now;
            // Presses at 0 ms and 1200 ms close every activity in the task; presses at 0 ms and
            // 1600 ms do not, and the second press becomes the new reference time.
            if ((currentPressTime - lastPressTime).TotalMilliseconds <= doublePressInterval_ms) {
                FinishAffinity();
            }
            lastPressTime = currentPressTime;
        }

        protected override void OnPause() {
            base.OnPause();
            GC.Collect();
        }

        /// <summary>
        /// Supplies the layout resource the base activity inflates for this screen.
        /// </summary>
        protected override int getContentView() {
            return Resource.Layout.view_unapproved_intervention;
        }
    }
}
