/*
 * Activity that lists known shopping bags and lets the user add or remove them before confirming.
 * OnCreate wires the nav bar totals, banner, buttons and recycler adapter. LoadView then binds the
 * adapter's bag list and the changed flag to the view model's inspector. Row buttons call back
 * into this activity through the buttons delegate, which forwards each action to the view model.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.OS;
using MvvmCross.Binding.BindingContext;
using Shared;
using com.mivalin.android.core.sdk;
using System.Collections.Generic;

namespace com.mivalin.android.core
{
    [Activity(Label = "KnownItemsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class KnownItemsView : MenuableActivity<KnownItemsViewModel>, Shared.IKnownItemsButtonsDelegate
    {
        /// <summary>
        /// Bind-only target: the getter always returns false. The setter turns the done button
        /// clickable-looking when items changed and grey otherwise, and it needs doneButton to have
        /// been found already.
        /// </summary>
        public bool ItemsChanged
        {
            get
            {
                return false;
            }
            set
            {
                if (value)
                {
                    doneButton.SetBackgroundResource(Resource.Drawable.validation_override_clickable_next_btn);
                }
                else
                {
                    doneButton.SetBackgroundResource(Resource.Drawable.validation_override_grey_next_btn);
                }
            }
        }

        private KnownItemsRecyclerAdapter adapter;
        private SmartButton doneButton;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            setNavBar();
            bindTotals();
            setBanner();

            setButtons();
            setupRecyclerView();
        }

        protected override void LoadView()
        {
            base.LoadView();

            // The binding targets whatever adapter instance the field holds at this moment.
            this.CreateBinding(adapter).For(a => a.shoppingBags).To<KnownItemsViewModel>(vm => vm.byobModelInspector.ShoppingBags).Apply();
            this.CreateBinding(this).For(v => v.ItemsChanged).To<KnownItemsViewModel>(vm => vm.byobModelInspector.ItemsChanged).Apply();
        }

        /// <summary>
        /// Back navigation runs at most once. The inherited backPressed flag is set before GoBack
        /// and is not reset here, and interception must also allow it.
        /// </summary>
        public override void OnBackPressed()
        {
            if (!backPressed && onInterceptBackNavigation())
            {
                backPressed = true;
                ViewModel.GoBack();
            }
        }

        #region top totals
        /// <summary>
        /// The top nav bar and each of its text views are optional, and a missing one simply skips
        /// its binding. Including-VAT shows Price, excluding-VAT shows TotalGrossPrice, and
        /// discount shows TotalReductionPrice.
        /// </summary>
        private void bindTotals()
        {
            var totalsIncludingVATView = topNavBarView?.getTotalVatIncludedTextView();
            var totalsExcludingVATView = topNavBarView?.getTotalVatExcludedTextView();
            var totalsDiscountView = topNavBarView?.getTotalDiscountTextView();

            if (totalsIncludingVATView != null)
            {
                this.CreateBinding(totalsIncludingVATView).For(tv => tv.Currency).To<KnownItemsViewModel>(vm => vm.Price).Apply();
            }
            if (totalsExcludingVATView != null)
            {
                this.CreateBinding(totalsExcludingVATView).For(tv => tv.Currency).To<KnownItemsViewModel>(vm => vm.TotalGrossPrice).Apply();
            }
            if (totalsDiscountView != null)
            {
                this.CreateBinding(totalsDiscountView).For(tv => tv.Currency).To<KnownItemsViewModel>(vm => vm.TotalReductionPrice).Apply();
            }
        }
        #endregion

        #region UI helpers
        private void setBanner()
        {
            var titleTextView = FindViewById<SmartScalableTextView>(Resource.Id.byobBannerTitle);
            var subTitleTextView = FindViewById<SmartScalableTextView>(Resource.Id.byobBannerSubTitle);

            var fontsManager = FontsManager.Instance;
            fontsManager.overrideFont(titleTextView, true);
            fontsManager.overrideFont(subTitleTextView, false);

            // The localized value must parse as a boolean, or Boolean.Parse throws. For
            // right-to-left languages the banner image is mirrored horizontally.
            bool isLtr = Boolean.Parse(Shared.LanguageUtils.LocalizedString("isLtr"));
            if (!isLtr)
            {
                FindViewById<Android.Widget.ImageView>(Resource.Id.byobBannerImageView).ScaleX = -1;
            }
        }

        private void setupRecyclerView()
        {
            var recyclerView = FindViewById<RecyclerView>(Resource.Id.byobRecyclerView);
            adapter = new KnownItemsRecyclerAdapter();
            recyclerView.SetBackgroundColor(Android.Graphics.Color.White);
            // This activity becomes the adapter's delegate, so row add and delete actions arrive
            // at Add and Delete below.
            adapter.buttonsDelegate = this;
            recyclerView.SetAdapter(adapter);
            var layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
            recyclerView.SetLayoutManager(layoutManager);
        }

        private void setButtons()
        {
            var cancelButton = FindViewById<SmartButton>(Resource.Id.byobCancelButton);
            doneButton = FindViewById<SmartButton>(Resource.Id.byobDoneButton);
            // Both buttons are wired through safeClickImposer rather than plain click handlers.
            // Cancel goes straight to the view model, bypassing the OnBackPressed guard.
            safeClickImposer.Impose(cancelButton, ViewModel.GoBack);
            safeClickImposer.Impose(doneButton, ViewModel.DoneButtonClicked);

            var fontsManager = FontsManager.Instance;
            fontsManager.overrideFonts(new List<Android.Views.View>() { cancelButton, doneButton }, true);
        }
        #endregion

        #region IKnownItemsButtonsDelegate
        /// <summary>
        /// The sender is ignored, and only the bag is passed on.
        /// </summary>
        public void Add(ScannedShoppingBag scannedItem, object sender)
        {
            ViewModel.AddItem(scannedItem);
        }

        public void Delete(ScannedShoppingBag scannedItem, object sender)
        {
            ViewModel.RemoveItem(scannedItem);
        }

        public bool checkIfBagQuantityChanged(ScannedShoppingBag bag)
        {
            return ViewModel.checkIfBagQuantityChanged(bag);
        }
        #endregion

        protected override int getContentView()
        {
            return Resource.Layout.view_known_items;
        }
    }
}
