/*
 * Portrait screen for scanning items and carts during sampling. Bindings copy the view model's
 * scanned item, scanned cart and weight-signature list into properties. The item and cart setters
 * rebuild one shared ItemWeightSignatureView and switch which panels are visible. The list goes
 * both to the adapter and to a visibility setter. The barcode scanner is created in OnResume and
 * removed in OnPause, pauses while the drawer is open, and passes each scan to the view model. The
 * layout may or may not contain a CoordinatorLayout, and the visibility code has a branch for each
 * case. On a language change the adapter and the last scanned panel are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using MvvmCross.Binding.BindingContext;
using Shared;
using Shared.MivaLin.Views.Header;
using Shared.MivaLin.Views.Converters;
using com.mivalin.android.core.sdk;
using com.mivalin.Sampling.core;


namespace com.mivalin.android.Sampling
{
    [Activity(Label = "SamplingScanItemView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SamplingScanItemView : MenuableActivity<SamplingItemScanViewModel>, View.IOnLayoutChangeListener, HeaderViewDelegate, HeaderControlDelegate
    {
        /// <summary>
        /// Assigned in InitializeScanner on every resume; the drawer and pause handlers use it, so
        /// they rely on a prior resume.
        /// </summary>
        IAndroidScannerManager scannerManager;

        /// <summary>
        /// May be null when the layout has no coordinator; several methods branch on this.
        /// </summary>
        CoordinatorLayout coordinatorLayout;
        AppBarLayout appBar;
        SmartScalableTextView scanInstructionView;
        LinearLayout stickyLayout;
        ViewGroup scannedItemView;
        View recentSamplesSeparator;
        TextView recentSamplesTitle;
        RecyclerView recyclerView;
        /// <summary>
        /// Records whether the last non-null value came from an item or a cart, so
        /// translateTextWidgets rebuilds the matching panel; it is set to None only in OnCreate.
        /// </summary>
        CurrentScannedItemType currentScannedItemType;
        IHeaderView headerTitleView;
        ItemWeightSignatureView itemWeightSignatureView;

        public ItemScanRecyclerAdapter ItemScanRecyclerAdapter {get; set;}

        public ItemWeightSignatureHeader itemWeightSignatureHeader
        {
            get 
            {
                // Getter reads the view model directly; the setter is only a binding target and
                // stores nothing here.
                return ViewModel.weightSignatureListModelInspector.scannedItemWeightSignature;
            }

            set
            {                     
                // Called even for null so the panel hides when neither an item nor a cart is
                // scanned; the type marker keeps its last value in that case.
                setupSampleView(value);
                if (value != null)
                    currentScannedItemType = CurrentScannedItemType.Item;
            }
        }

        public Cart cartWeightSignatureHeader
        {
            get
            {
                return ViewModel.weightSignatureListModelInspector.scannedCart;
            }

            set
            {
                // Same pattern as the item property, marking the panel as showing a cart.
                setupSampleView(value);
                if (value != null)
                    currentScannedItemType = CurrentScannedItemType.Cart;                
            }
        }

        public List<ItemWeightSignatureHeader> recentSamples
        {
            get
            {
                return ViewModel.weightSignatureListModelInspector.weightSignatures;
            }

            set
            {
                // Only visibility changes here; the list rows come from the adapter's own binding
                // to the same list.
                var hasWeightSignatures = value != null && value.Count > 0;
                // Both getters read the view model's current values, not values passed to this
                // setter.
                var hasCartOrItemWeightSignature = cartWeightSignatureHeader != null || itemWeightSignatureHeader != null;

                // Invisible keeps the views' layout space, unlike Gone.
                ViewStates viewVisibility = hasWeightSignatures ? ViewStates.Visible : ViewStates.Invisible;

                if (coordinatorLayout != null)
                {
                    // The coordinator stays shown while either recent samples or a scanned item or
                    // cart exist.
                    coordinatorLayout.Visibility = (hasWeightSignatures || hasCartOrItemWeightSignature) ? ViewStates.Visible : ViewStates.Invisible;
                }

                recentSamplesTitle.Visibility = viewVisibility;
                recentSamplesSeparator.Visibility = viewVisibility;
                recyclerView.Visibility = viewVisibility;
            }
        }


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            overrideFonts(false, null);

            currentScannedItemType = CurrentScannedItemType.None;

            ItemScanRecyclerAdapter = new ItemScanRecyclerAdapter();
            // The row position goes straight to the view model's sampleChosen.
            ItemScanRecyclerAdapter.clickListener = new RecyclerClickListener(
                delegate(View view, int position)
                {
                    onCellClick(view, position);
                });

            coordinatorLayout = FindViewById<CoordinatorLayout>(Resource.Id.coordinatorLayout);
            appBar = FindViewById<AppBarLayout>(Resource.Id.appbar);
            scanInstructionView = FindViewById<SmartScalableTextView>(Resource.Id.scanInstructionTitle);
            stickyLayout = FindViewById<LinearLayout>(Resource.Id.stickyLayout);
            scannedItemView = FindViewById<ViewGroup>(Resource.Id.scannedItemView);
            recentSamplesTitle = FindViewById<TextView>(Resource.Id.reacentSamples);
            recentSamplesSeparator = FindViewById<View>(Resource.Id.recentSamplesSeparator);
            recyclerView = FindViewById<RecyclerView>(Resource.Id.samplingItemsRecyclerView);
            recyclerView.SetAdapter(ItemScanRecyclerAdapter);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));

            setHeader();

            itemWeightSignatureView = new ItemWeightSignatureView(this);

            // This listener removes itself after the first matching layout pass in OnLayoutChange.
            scanInstructionView.AddOnLayoutChangeListener(this);
            FindViewById<ImageView>(Resource.Id.scanInstructionImage).SetImageResource(Resource.Drawable.scan_items_view_icon);

            // Applying these bindings sets each target once with the current view model values, so
            // the views they touch must already be looked up above.
            this.CreateBinding(this).For(v => v.itemWeightSignatureHeader).To<SamplingItemScanViewModel>(vm => vm.weightSignatureListModelInspector.scannedItemWeightSignature).Apply();
            this.CreateBinding(this).For(v => v.cartWeightSignatureHeader).To<SamplingItemScanViewModel>(vm => vm.weightSignatureListModelInspector.scannedCart).Apply();
            // The weight-signature list is bound twice: once for the adapter rows and once below
            // for the panel visibility.
            this.CreateBinding(ItemScanRecyclerAdapter).For(v => v.weightSignatures).To<SamplingItemScanViewModel>(vm => vm.weightSignatureListModelInspector.weightSignatures).Apply();
            this.CreateBinding(this).For(v => v.recentSamples).To<SamplingItemScanViewModel>(vm => vm.weightSignatureListModelInspector.weightSignatures).Apply();
	    }

        void setHeader()
        {
            HeaderView headerView = FindViewById<HeaderView>(Resource.Id.topLayout);
            headerView.controlDelegate = this;
            headerView.viewDelegate = this;
           
        }

        void onCellClick(View view, int position)
        {
            ViewModel.sampleChosen(position);
        }

      
        void setupSampleView(ItemWeightSignatureHeader currentItemWeightSignature)
        {
            // Visibility also considers the cart currently in the view model, so clearing the item
            // while a cart remains keeps the panel shown.
            setSampleViewVisible(currentItemWeightSignature != null || cartWeightSignatureHeader != null);


            if (currentItemWeightSignature != null)
            {               

                // Unlike the adapter, these widgets get keys, so the view localizes them itself.
                itemWeightSignatureView.itemDecriptionTextView.Key = new ItemNameConverter().Convert(currentItemWeightSignature);

                itemWeightSignatureView.samplesTextView.Prefix = "samplingItemScanSamplesTitle";
                itemWeightSignatureView.samplesTextView.Key = string.Format("{0}", currentItemWeightSignature.validSamplesCount);

                itemWeightSignatureView.weightTextView.Prefix = "samplingItemScanAvgWeightTitle";
                itemWeightSignatureView.weightTextView.Postfix = UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Pound);
                itemWeightSignatureView.weightTextView.Key = UnitOfMeasureUtils.GetDisplayableWeight(currentItemWeightSignature.avgWeight, UnitOfMeasure.Pound);
                
                itemWeightSignatureView.barcodeTextView.Visibility = ViewStates.Visible;
                itemWeightSignatureView.barcodeTextView.Prefix = "barcode";
                // An empty or null barcode string shows the no-samples key; the barcode object
                // itself is dereferenced and must exist.
                if (string.IsNullOrEmpty(currentItemWeightSignature.barcode.Data))
                {
                    itemWeightSignatureView.barcodeTextView.Key = "samplingItemNoSamples";
                }
                else
                {
                    itemWeightSignatureView.barcodeTextView.Key = string.Format("{0}", currentItemWeightSignature.barcode.Data);
                }

                new ImageViewItemAssociator().associate(itemWeightSignatureView.itemImageView, currentItemWeightSignature);

                // Tapping the panel sends -1 to sampleChosen, which marks the scanned item rather
                // than any list row.
                safeClickImposer.Impose(scannedItemView, delegate
                {
                    onCellClick(scannedItemView, -1);
                });

                // Resolved again on every rebuild; it runs only if a delegate is registered.
                var rowInfoExtenderViewDelegate = SmartResolver.GetInstance<IItemRowInfoExtenderGeneralViewDelegate>();
                rowInfoExtenderViewDelegate?.Initilize(itemWeightSignatureView, currentItemWeightSignature);                
            }
        }

        void setupSampleView(Cart cart)
        {
            // Mirrors the item overload: the panel stays shown if an item is still scanned.
            setSampleViewVisible(cart != null || itemWeightSignatureHeader != null);


            if (cart != null)
            {
                // Used without a null check below, so a configuration must be registered.
                ICartTypesConfiguration cartTypesConfiguration = SmartResolver.GetInstance<ICartTypesConfiguration>();                

                itemWeightSignatureView.samplesTextView.Prefix = "samplingItemScanSamplesTitle";

                itemWeightSignatureView.weightTextView.Prefix = "samplingCartScanWeightTitle";
                // No unit is passed here, unlike the item path, which fixes pounds.
                itemWeightSignatureView.weightTextView.Postfix = UnitOfMeasureUtils.GetUomStringResourceKey();
                itemWeightSignatureView.weightTextView.Key = UnitOfMeasureUtils.GetDisplayableWeight(cart.weight);

                itemWeightSignatureView.barcodeTextView.Visibility = ViewStates.Visible;

                
                // A cart without a type shows the unknown-cart key in upper case; otherwise the
                // description key is the first entry returned for that type.
                if (!cart.type.HasValue)
                {
                    itemWeightSignatureView.itemDecriptionTextView.Key = "samplingItemScanUnknownCart";
                    itemWeightSignatureView.itemDecriptionTextView.ShouldSwitchToUpperCase = true;
                }
                else
                {
                    itemWeightSignatureView.itemDecriptionTextView.Key =
                        cartTypesConfiguration.getScanInstructionResourceCartType(cart.type)[0];
                }

                // The sample count is "1" for a positive weight and "0" for zero or a negative
                // weight.
                if (cart.weight > 0)
                {                   
                        itemWeightSignatureView.samplesTextView.Key = "1";
                }
                else
                {                    
                        itemWeightSignatureView.samplesTextView.Key = "0";
                }

                // The barcode line's prefix depends on the cart type instead of the fixed
                // "barcode" key used for items.
                var prefix = cartTypesConfiguration.GetScanInstructionText(cart.type, "cartTypeId");
                itemWeightSignatureView.barcodeTextView.Prefix = prefix;

                // A cart with no id shows the no-samples key in place of the id.
                if (cart.id == null)
                {
                    itemWeightSignatureView.barcodeTextView.Key = "samplingItemNoSamples";
                }
                else
                {
                    itemWeightSignatureView.barcodeTextView.Key = string.Format("{0}", cart.id);
                }


                // The drawable name is "ic_" followed by the same first entry used as the
                // description key; GetIdentifier returns 0 when no such drawable exists.
                string drawableName = string.Format("ic_{0}", cartTypesConfiguration.getScanInstructionResourceCartType(cart.type)[0]);
                int resID = Resources.GetIdentifier(drawableName, "drawable", PackageName);
                itemWeightSignatureView.itemImageView.SetImageResource(resID);

                safeClickImposer.Impose(scannedItemView, delegate
                {
                    // Cart taps go to cartChosen, with no position.
                    ViewModel.cartChosen();
                });
            }
        }


        void setSampleViewVisible(bool visible)
        {
            // This is used only in the coordinator branch, where stickyLayout is expected to sit
            // inside the CoordinatorLayout.
            var layoutParams = stickyLayout.LayoutParameters as CoordinatorLayout.LayoutParams;

            if (coordinatorLayout != null)
            {
                // Showing the panel hides the app bar and drops the scrolling behavior, so the
                // sticky layout no longer scrolls under the collapsed bar; hiding it restores
                // both.
                if (visible)
                {
                    if (appBar.Visibility != ViewStates.Gone)
                    {
                        appBar.Visibility = ViewStates.Gone;
                    }

                    if (coordinatorLayout.Visibility != ViewStates.Visible)
                    {
                        coordinatorLayout.Visibility = ViewStates.Visible;
                    }

                    if (scannedItemView.Visibility != ViewStates.Visible)
                    {
                        scannedItemView.Visibility = ViewStates.Visible;
                    }

                    layoutParams.Behavior = null;
                }
                else
                {
                    if (scannedItemView.Visibility != ViewStates.Gone)
                    {
                        scannedItemView.Visibility = ViewStates.Gone;
                    }

                    if (coordinatorLayout.Visibility != ViewStates.Gone)
                    {
                        coordinatorLayout.Visibility = ViewStates.Gone;
                    }

                    if (appBar.Visibility != ViewStates.Visible)
                    {
                        appBar.Visibility = ViewStates.Visible;
                    }

                    layoutParams.Behavior = new AppBarLayout.ScrollingViewBehavior();
                }

                // Reassigning the parameters makes the behavior change take effect in the next
                // layout.
                stickyLayout.LayoutParameters = layoutParams;
            }
            else
            {
                // Without a coordinator, the scan instruction and the scanned panel simply swap
                // places.
                if (visible)
                {
                    if (scanInstructionView.Visibility != ViewStates.Gone)
                    {
                        scanInstructionView.Visibility = ViewStates.Gone;
                    }

                    if (scannedItemView.Visibility != ViewStates.Visible)
                    {
                        scannedItemView.Visibility = ViewStates.Visible;

                    }
                }
                else
                {
                    if (scannedItemView.Visibility != ViewStates.Gone)
                    {
                        scannedItemView.Visibility = ViewStates.Gone;
                    }

                    if (scanInstructionView.Visibility != ViewStates.Visible)
                    {
                        scanInstructionView.Visibility = ViewStates.Visible;
                    }
                }
            }
        }


        void InitializeScanner()
        {            
            // A new scanner setup happens on every resume. It uses all configured barcode types,
            // the scan area and the view model's check-digit setting.
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            IBarcodeTypes configuration = SmartResolver.GetInstance<IBarcodeTypes>();
            RelativeLayout scanAreaLayout = FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout);
            scannerManager.Initialize(configuration.getAll(), scanAreaLayout, ViewModel.shouldRemoveCheckDigitAfterScan());                        
            // Every scan is routed through DidScanBarcode to the view model.
            scannerManager.AttachOnScannedEvent(DidScanBarcode);
            RelativeLayout topLayout = FindViewById<RelativeLayout>(Resource.Id.containerLayout);
            scannerManager.AddManualBarcodeButton(topLayout);
            // The view model is told only after the scanner, its event and the manual button are
            // in place.
            ViewModel.OnScannerInitialized();
        }

        void DeInitializeScanner()
        {
            // Paired with InitializeScanner, so the scanner exists only between resume and pause.
            scannerManager.Remove();
        }

        void DidScanBarcode(object sender, BarcodeEntryParameters parameters)
        {
            ViewModel.OnScanBarcode(parameters.barcode, parameters.action);
        }

        protected override bool CanShowAdminLogin()
        {
            return false;
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            // Scanning stops while the drawer covers the screen and resumes when it closes.
            scannerManager.Pause();
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            scannerManager.Resume(false);
        }


        public override void OnBackPressed()
        {
            // A second press is ignored once a back request has gone to the view model; this flag
            // is set only in this method.
            if(backPressed)
            {
                return;
            }

            // A false result cancels the back action without setting the flag.
            if (!onInterceptBackNavigation())
            {
                return;
            }

            backPressed = true;
            ViewModel.OnBackPressed();
        }


        protected override void OnResume()
        {
            base.OnResume();
            InitializeScanner();
        }

        protected override void OnPause()
        {
            base.OnPause();
            DeInitializeScanner();
            GC.Collect();
        }


        public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
        {
            // Sets the app bar's height once to the instruction view's measured height, then stops
            // listening; this has no effect without a coordinator.
            if (v == scanInstructionView && coordinatorLayout != null)
            {
                scanInstructionView.RemoveOnLayoutChangeListener(this);

                var layoutParams = (CoordinatorLayout.LayoutParams)appBar.LayoutParameters;
                layoutParams.Height = scanInstructionView.MeasuredHeight;
                appBar.LayoutParameters = layoutParams;
            }
        }

        public bool ShouldShowSeparators()
        {
            return false;
        }

        public HeaderViewTitleType GetTitleType()
        {
            return HeaderViewTitleType.Multi;
        }

        public string GetMenuControlResource()
        {
            return Resource.Drawable.main_menu.ToString();
        }

        public GravityFlags GetTitleGravity()
        {
            return GravityFlags.Center;
        }

        public System.Collections.Generic.List<HeaderComponent> getHeaderComponents()
        {
            return null;
        }

        public void onTotalsHeaderAttached(IHeaderView headerView)
        {
            // setHeaderTitle uses the stored header, so it needs this callback to have run before
            // any title refresh.
            this.headerTitleView = headerView;
            setHeaderTitle();
        }

        void setBackButton(SmartScalableTextView textView)
        {
			textView.Key = "back";
        }

        void setHeaderTitle()
        {
            string title = LanguageUtils.LocalizedString("sampling");
            string storeName = ViewModel.getStoreName();
            if (!string.IsNullOrEmpty(storeName))
            {
                // With a store name the title reads like "Sampling / Store 12"; an empty or null
                // name leaves just the localized word.
                title = title + " / " + storeName;
            }

            headerTitleView.TitleKey = title;
        }

        public void OnHeaderMenuPressed(ViewStates? state = null)
        {
            openMenu();

        }

        public void OnHeaderTitlePressed()
        {

        }




        protected override void translateTextWidgets()
        {          
            // Rows localize their text during bind, so all of them are rebound in the new
            // language.
            ItemScanRecyclerAdapter.NotifyDataSetChanged();

            // The stored marker chooses which panel to rebuild; for None nothing is rebuilt.
            switch (currentScannedItemType)
            {
                case CurrentScannedItemType.Item:
                    setupSampleView(itemWeightSignatureHeader);
                    break;
                case CurrentScannedItemType.Cart:
                    setupSampleView(cartWeightSignatureHeader);
                    break;

            }

            setHeaderTitle();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_sampling_scan;
        }
    }
}
