/*
 * Activity shown while a cart is being verified: it inflates the verify layout, strips the top bar
 * down to the menu separator, tints the progress spinner and shows a description chosen by the
 * view model's cart type key. A binding feeds the view model's ShowBasketCalculationErrorPopup
 * flag into a view property whose setter opens the item-errors screen and resets the flag. Back
 * navigation cancels the view model's pending work and returns to the main screen, while OnPause
 * cancels and drops the activity's own token source.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using com.mivalin.android.core.sdk;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using Shared;
using Android.Text;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.ViewModels;
using Android.Provider;
using Android.Support.V4.Widget;
using Android.Graphics;
using Android.Support.V4.Content;
using Java.Lang;

namespace com.mivalin.android.core
{
    [Activity(Label = "VerifyCartView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VerifyCartView : BaseView<VerifyCartViewModel>
    {
        /// <summary>
        /// Created in OnCreate and cancelled, disposed and set to null in OnPause; nothing here
        /// creates it again on resume.
        /// </summary>
        CancellationTokenSource cancellationToken;
        public bool ShowBasketCalculationErrorPopup
        {
            get => ViewModel.ShowBasketCalculationErrorPopup;
            // Only true acts: it opens the popup and writes false back to the view model so each
            // request is consumed once; false is ignored.
            set
            {
                if (value)
                {
                    showErrorListPopup();
                    ViewModel.ShowBasketCalculationErrorPopup = false;
                }
            }
        }


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);


            // The layout must be set before setNavBar and the FindViewById calls below, which
            // search it.
            SetContentView(Resource.Layout.view_verify_cart);

            setNavBar();

            cancellationToken = new CancellationTokenSource();

            this.CreateBinding(this)
                .For(bc => bc.ShowBasketCalculationErrorPopup)
                .To<VerifyCartViewModel>(vm => vm.ShowBasketCalculationErrorPopup)
                .Apply();

            overrideFonts(true);

            ProgressBar pb = FindViewById<ProgressBar>(Resource.Id.progressBar);
            Color newColor = new Color(ContextCompat.GetColor(this, Resource.Color.VerifyingCartLoadingColor));
            // Multiply mode blends the spinner drawable with the loading color, tinting it.
            pb.IndeterminateDrawable.SetColorFilter(newColor, PorterDuff.Mode.Multiply);

            SmartPlaceHolderTextView cartTypeView = FindViewById<SmartPlaceHolderTextView>(Resource.Id.descriptionTextView);
            cartTypeView.PlaceHolderKey = ViewModel.getCartTypeKey();

        }

        protected override void setNavBar()
        {
            // Base setup runs first so the hiding below is applied on top of it.
            base.setNavBar();

            RelativeLayout backLayout = FindViewById<RelativeLayout>(Resource.Id.backLayout);
            backLayout.Visibility = ViewStates.Gone; 

            RemoveTotals();

            TextView titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            titleTextView.Visibility = ViewStates.Gone;

            View menuSeparator = FindViewById<View>(Resource.Id.separatorMenu);
            View backSeparator = FindViewById<View>(Resource.Id.separatorBack);
            // The menu separator's visibility is left to the top bar, while the back separator is
            // always hidden because the back layout is gone.
            menuSeparator.Visibility = topNavBarView.GetMenuSeparatorViewStates(); 
            backSeparator.Visibility = ViewStates.Gone;
        }


        private void animateText()
        {
            Task.Delay(333, cancellationToken.Token).ContinueWith(t =>
            {
                if (t.IsCanceled || (ViewModel as BaseVerifyCartViewModel).Finished)
                    return;

                RunOnUiThread(() =>
                {
                    TextView animatedTextView = FindViewById<TextView>(Resource.Id.titleTextView);

                    if (animatedTextView.Text.Contains("..."))
                    {
                        animatedTextView.Text = LanguageUtils.LocalizedString("systemverify");
                    }
                    else
                        animatedTextView.Text += ".";
                });

                animateText();
            });
        }

        public void showErrorListPopup() 
        {
            var order = ViewModel.GetSmartOrder();
            List<ItemErrorDto> errorItemDtoList = order.itemErrors;
            // With no item errors there is nothing to show, so the call returns without
            // navigating; the errors screen is not handed the list from here.
            if (errorItemDtoList == null || errorItemDtoList.Count == 0) 
                return;

            SmartNavigator.Instance.Navigate<OnlineItemErrorsViewModel>();
        }



        public override void OnBackPressed()
		{
            // Guards against repeated presses navigating twice.
            if (backPressed)
                return;

            // Each cancel source is passed to the view model's cancelToken; a null list skips this
            // step.
            ViewModel.cancelSrcs?.ForEach(ViewModel.cancelToken);
            
            backPressed = true; 
             
            SmartNavigator.Instance.Navigate<MainViewModel>();
            Finish();
        }


        protected override void OnPause()
        {
            base.OnPause();
            // The null check makes a second OnPause harmless, since the first one clears the
            // field.
            if (cancellationToken != null)
            {
                cancellationToken.Cancel();
                cancellationToken.Dispose();
                cancellationToken = null;
            }
            System.GC.Collect();
        }

        protected override void OnDestroy()
        {
            // Bindings are cleared before the base teardown so the view model stops pushing values
            // to this activity.
            this.ClearAllBindings();

            base.OnDestroy();
        }
    }
}
