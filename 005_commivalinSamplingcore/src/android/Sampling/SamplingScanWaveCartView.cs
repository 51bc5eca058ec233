/*
 * Runs the wave-cart sampling screen. It shows the cart's current weight, the weight of a scanned
 * wave and a cart-or-basket choice, plus a done button that saves the cart with the chosen type.
 * LoadView binds the weight texts and two flags from the view model's inspector. The flag setters
 * only change layout visibility and refresh the done button, while their getters read the
 * inspector directly. The scanner is set up for wave barcodes on resume, removed on pause and
 * paused while the drawer is open, and each scan is passed to the view model.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using com.mivalin.Sampling.core;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.Sampling
{
    using MvvmCross.Platforms.Android.Binding.BindingContext;

    [Activity(Label = "SamplingScanWaveCartView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SamplingScanWaveCartView : MenuableActivity<SamplingScanWaveCartViewModel>
    {

        IAndroidScannerManager scannerManager;

        ViewGroup currentWeightLayout;
        ViewGroup newWeightLayout;
        SmartButton doneButton;
        ViewGroup cartTypeLayout;
        SmartScalableTextView currentWeightTextView;
        SmartDescriptionedTextView currentWeightValueTextView;
        SmartScalableTextView newWeightTextView;
        SmartDescriptionedTextView newWeightValueTextView;
        
        /// <summary>
        /// The local choice starts as None, and only the cart and basket buttons change it.
        /// </summary>
        ChosenCartType chosenCartType = ChosenCartType.None;

        /// <summary>
        /// Binding target for the inspector's didScanWave. The setter uses value only to show or
        /// hide the new-weight layout, while the getter always reads the model.
        /// </summary>
        public bool didScanWave
        {
            get
            {
                return this.ViewModel.samplingScanCartModelInspector.didScanWave;
            }
            set
            {
                newWeightLayout.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                setDoneButtonClickable();
            }
        }

        /// <summary>
        /// The getter inverts didChooseCartType, and the setter is bound to didChooseCartType
        /// itself. A value of true, meaning a type is already chosen, therefore hides the cart type
        /// layout, and false shows it.
        /// </summary>
        public bool needToChooseCartType
        {
            get
            {
                return this.ViewModel.samplingScanCartModelInspector.didChooseCartType == false;
            }
            set
            {
                cartTypeLayout.Visibility = value ? ViewStates.Gone : ViewStates.Visible;
                setDoneButtonClickable();
            }
        }



        /// <summary>
        /// Done is enabled only when a wave has been scanned and either no type is needed or one
        /// has been picked. For example, with a wave scanned, no model type and chosenCartType
        /// None, the result is false; after tapping basket it becomes true.
        /// </summary>
        private bool doneButtonEnabled
        {
            get
            {
                bool didChooseCartType = needToChooseCartType == false || chosenCartType != ChosenCartType.None;
                return didChooseCartType && didScanWave;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Back navigation from the view model clears all bindings on this activity through
            // onBackNavigation.
            base.ViewModel.onBackNavigation = onBackNavigation;
            setNavBar();
            currentWeightLayout = FindViewById<ViewGroup>(Resource.Id.currentWeightLayout);
            newWeightLayout = FindViewById<ViewGroup>(Resource.Id.newWeightLayout);
            overrideFonts();
            overrideFonts(true, currentWeightLayout.Parent as ViewGroup);


            doneButton = FindViewById<SmartButton>(Resource.Id.doneButton);
            // Saves with whatever chosenCartType holds when tapped, which is None unless one of
            // the type buttons was pressed.
            safeClickImposer.Impose(doneButton, () => ViewModel.saveCart(chosenCartType));

            cartTypeLayout = FindViewById<ViewGroup>(Resource.Id.cartTypeLayout);

            SmartButton cartTypeButton = FindViewById<SmartButton>(Resource.Id.cartTypeButton);
            SmartButton basketTypeButton = FindViewById<SmartButton>(Resource.Id.basketTypeButton);

            safeClickImposer.Impose(cartTypeButton, () => {
                this.chosenCartType = ChosenCartType.Cart;
                this.cartTypeChosen();
            });
            safeClickImposer.Impose(basketTypeButton, () => {
                this.chosenCartType = ChosenCartType.basket;
                this.cartTypeChosen();
            });


            // Paints both type buttons unselected and sets the starting state of the done button.
            cartTypeChosen();
        }

        protected override void LoadView()
        {
            // Must run before the bindings, because it looks up the value text views they target.
            setWeightTexts();

            this.CreateBinding(currentWeightValueTextView).For(tv => tv.ValueText).To<SamplingScanWaveCartViewModel>(vm => vm.samplingScanCartModelInspector.currentCartWeightStr).Apply();
            this.CreateBinding(newWeightValueTextView).For(tv => tv.ValueText).To<SamplingScanWaveCartViewModel>(vm => vm.samplingScanCartModelInspector.scannedWaveWeightStr).Apply();
            this.CreateBinding(this).For(v => v.didScanWave).To<SamplingScanWaveCartViewModel>(vm => vm.samplingScanCartModelInspector.didScanWave).Apply();
            this.CreateBinding(this).For(v => v.needToChooseCartType).To<SamplingScanWaveCartViewModel>(vm => vm.samplingScanCartModelInspector.didChooseCartType).Apply();

            base.LoadView();

        }

        private void setWeightTexts()
        {
            // The unit is always kilograms. Each label is built as the localized text, a space,
            // the unit in parentheses and a colon.
            var uom = LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.KG));
            var uomLabel = "(" + uom + ")";
            currentWeightTextView = FindViewById<SmartScalableTextView>(Resource.Id.currentWeightTextView);
            currentWeightValueTextView = FindViewById<SmartDescriptionedTextView>(Resource.Id.currentWeightValueTextView);
            currentWeightTextView.Text = LanguageUtils.LocalizedString("samplingWaveCurrentWeight") + " " + uomLabel + ":";
            newWeightTextView = FindViewById<SmartScalableTextView>(Resource.Id.newWeightTextView);
            newWeightValueTextView = FindViewById<SmartDescriptionedTextView>(Resource.Id.newWeightValueTextView);
            newWeightTextView.Text = LanguageUtils.LocalizedString("samplingWaveNewWeight") + " " + uomLabel + ":";
        }


        protected override void OnResume()
        {
            base.OnResume();
            this.InitializeScanner();
        }

        protected override void OnPause()
        {
            base.OnPause();
            this.DeInitializeScanner();

            // Forces a full garbage collection on every pause.
            GC.Collect();
        }

        public override void OnBackPressed()
        {
            // Ignores back while one is already in progress or when onInterceptBackNavigation
            // returns false. backPressed is set before calling the view model so that repeated
            // presses do not re-enter.
            if (backPressed || !onInterceptBackNavigation())
            {
                return;
            }
            backPressed = true;
            ViewModel.OnBackPressed();
        }


        void onBackNavigation()
        {
            this.ClearAllBindings();
        }

        /// <summary>
        /// Looks both buttons up again by id, paints the selected one colored and the other black,
        /// then refreshes the done button.
        /// </summary>
        private void cartTypeChosen() {
            int selectedBackground = Resource.Drawable.square_colored_background;
            int unselectedBackground = Resource.Drawable.square_black_background;

            SmartButton cartTypeButton = FindViewById<SmartButton>(Resource.Id.cartTypeButton);
            SmartButton basketTypeButton = FindViewById<SmartButton>(Resource.Id.basketTypeButton);

            switch (this.chosenCartType)
            {
                case ChosenCartType.None:
                    {
                        cartTypeButton.SetBackgroundResource(unselectedBackground);
                        basketTypeButton.SetBackgroundResource(unselectedBackground);
                        break;
                    }
                case ChosenCartType.Cart:
                    {
                        cartTypeButton.SetBackgroundResource(selectedBackground);
                        basketTypeButton.SetBackgroundResource(unselectedBackground);
                        break;
                    }
                case ChosenCartType.basket:
                    {
                        cartTypeButton.SetBackgroundResource(unselectedBackground);
                        basketTypeButton.SetBackgroundResource(selectedBackground);
                        break;
                    }
            }
            setDoneButtonClickable();
        }

        void setDoneButtonClickable()
        {
            bool enable = doneButtonEnabled;
            doneButton.Clickable = enable;
            var itemStatusColor = Resource.Color.samplingCartDoneButtonBackgound;
            int itemColorAsInt = ContextCompat.GetColor(this, itemStatusColor);
            var itemColor = new Android.Graphics.Color(itemColorAsInt);
            // The done button keeps the same base color, and alpha 255 versus 127 marks it as
            // enabled or disabled.
            itemColor.A = enable ? (byte)255 : (byte)127;
            doneButton.SetBackgroundColor(itemColor);

        }

#region event handling

        private void InitializeScanner()
        {
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            var barcodeTypes = SmartResolver.GetInstance<IBarcodeTypes>();
            var scanLayout = FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout);
            // Limits scanning to wave barcode types, with check-digit removal set by the view
            // model.
            scannerManager.Initialize(barcodeTypes.getWave(), scanLayout, this.ViewModel.shouldRemoveCheckDigitAfterScan(), false);
            scannerManager.AttachOnScannedEvent(DidScanBarcode);
        }

        private void DeInitializeScanner()
        {
            // Pairs with InitializeScanner, so the scanner exists only between resume and pause.
            scannerManager.Remove();
        }

        private void DidScanBarcode(object sender, BarcodeEntryParameters e)
        {
            // Only the barcode is forwarded; the other entry parameters are dropped.
            var barcode = e.barcode;
            this.ViewModel.DidScanBarcode(barcode);
        }

        protected override void translateTextWidgets()
        {
            // On a language change this reapplies the labels, looking the text views up again as
            // it does so.
            this.setWeightTexts();
        }

        protected override bool CanShowAdminLogin()
        {
            // Admin login is never offered on this screen.
            return false;
        }
        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            // Scanning stops while the drawer is open and restarts from OnDrawerClosed.
            scannerManager.Pause();
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            scannerManager.Resume(false);
        }

#endregion

        protected override int getContentView()
        {
            // The layout inflated as this activity's content.
            return Resource.Layout.view_sampling_scan_wave;
        }
    }
}
