/*
 * Runs the main scanning screen: a list of scanned items bound to MainViewModel, a header and
 * totals view, and a live barcode scanner that is created in OnResume and removed in OnPause. A
 * scan, a row's add button or a quantity change goes through the view model with the scanner
 * paused. The view model later calls resumeScanner through resumeDelegate, which restarts the
 * scanner only if no menu, popup, spinner or pause is blocking it. Row swipes, the quantity popup
 * and header components are wired to this activity as their delegate, so their callbacks end up in
 * the matching view model calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.OS;
using Android.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Graphics;
using Android.Animation;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

using Shared;
using com.mivalin.android.core.sdk;
using com.mivalin.devices.api;
using MvvmCross.ViewModels;
using System.Diagnostics;

namespace com.mivalin.android.core
{
    [Activity(Label = "MainActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MainActivity : MenuableActivity<MainViewModel>, IAddRemoveButtonsDelegate, IResumeScanner, 
        com.mivalin.android.core.sdk.HeaderControlDelegate, com.mivalin.android.core.sdk.HeaderViewDelegate
    {
        /// <summary>
        /// Starts as DateTime.MinValue, so the first back press is never within the double-press
        /// interval.
        /// </summary>
        DateTime lastPressTime;
        //A code craneted to remove a bug that allow a second BACK press to navigate the app backwards
        //after the app finished (no pages left in the stack) but still living
        const long doublePressInterval_ms = 1500; // in milliseconds
        RecyclerView _itemsListView;
        private DrawerLayout mainDrawer;
        /// <summary>
        /// Set by PauseScanning and cleared by ResumeScanning; while true, resumeScanner leaves the
        /// scanner paused.
        /// </summary>
        private bool activeSpinner = false;
        /// <summary>
        /// True while the quantity popup is shown; blocks a second popup and blocks resumeScanner
        /// until the popup's dismiss listener clears it.
        /// </summary>
        private bool showsPopup = false;
        private PopupWindow popUp;
        private com.mivalin.android.core.sdk.IAndroidScannerManager scannerManager;
        private bool menuOpened;
        private ImageView goToCheckoutButton;
        private ViewGroup checkoutLayout;
        /// <summary>
        /// Gate that lets only one scan or add through at a time; cleared by handleBarcodeScanned
        /// and set again 100 ms after addItem.
        /// </summary>
        private bool canScanItem = true;
        private TextView itemCounterTextView;
        private int _calculatedCount = 0;
        /// <summary>
        /// Bound to vm.ItemsCount in OnCreate, so each view model change passes through the setter
        /// and refreshes the counter label.
        /// </summary>
        public int calculatedCount
        {
            get
            {
                return _calculatedCount;
            }
            set
            {
                this._calculatedCount = value;
                setCounterText(_calculatedCount);
            }
        }

        /// <summary>
        /// Bound to vm.HasBags; the setter ignores the value, so any change of HasBags reloads the
        /// header components, and the getter always returns false.
        /// </summary>
        public bool ShouldReloadHeaderComponents
        {
            set
            {
                headerView.ReloadHeaderComponents();
            }
            get
            {
                return false;
            }
        }
        private com.mivalin.android.core.sdk.PullToRefreshListener pullToRefreshListener;
        private bool isPausing = false;
        private SwipeHelper swipeHelper;
        private List<Java.Lang.ICharSequence> spinnerQuantityValues = null;

        /// <summary>
        /// Any value whose text is longer than three characters is capped: 1000 shows "999+", while
        /// 999 shows "999". Does nothing before the counter view has been found.
        /// </summary>
        private void setCounterText(int calculatedCount)
        {
            if (itemCounterTextView != null)
            {
                if (calculatedCount.ToString().Length > 3)
                {
                    itemCounterTextView.Text = "999+";
                }
                else
                {
                    itemCounterTextView.Text = calculatedCount.ToString();
                }
            }
        }
        private com.mivalin.android.core.sdk.HeaderView headerView;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
       
            // Fonts and header are set up before the list, since the header delegates point back
            // to this activity.
            overrideFonts(false, null);
            setHeader();

            _itemsListView = base.FindViewById<RecyclerView>(Resource.Id.lvItemsList);
            // All list wiring, including swipe handling and the spinner values, happens only when
            // the layout provides a BindableGroupRecyclerView.
            if (_itemsListView is BindableGroupRecyclerView)
            {
                // Fills the quantity spinner with 1 to 100 before any row can open the popup.
                LimitSpinnerQuantity();
                var typedList = (_itemsListView as BindableGroupRecyclerView);
                typedList.OnInitalize(this, this.setSelectedRow);
                
                // The same SwipeHelper serves as the touch listener and as the item touch helper's
                // callback, so both see the same swiped row.
                swipeHelper = new SwipeHelper(this, typedList, ViewModel.allowPriceOverride());
                _itemsListView.SetOnTouchListener(swipeHelper);
                // When the list asks to remove row buttons, any row left open by a swipe is
                // closed.
                typedList.RemoveButtonsFromRow += BindableGroupListView_RemoveButtonsFromRow;
                MyItemTouceHelper helper = new MyItemTouceHelper(swipeHelper);
                helper.AttachToRecyclerView(typedList);

                var adapter = typedList.mAdapter;
                // The adapter's rows follow vm.ScannedItems, and the list's clicked position is
                // kept in sync with the view model both ways through the binding.
                this.CreateBinding(adapter).For(si => si.ItemsSource).To((MainViewModel vm) => vm.ScannedItems).Apply();
                this.CreateBinding(typedList).For(lv => lv.clickedRowPosition).To((MainViewModel vm) => vm.clickedRowPosition).Apply();
            }

            mainDrawer = base.FindViewById<DrawerLayout>(Resource.Id.drawer_layout);

            base.FindViewById<sdk.SmartPlaceHolderTextView>(Resource.Id.scanItemsText).PlaceHolderKey = ViewModel.getCartTypeKey(); 
            // Sizes the counter text from whatever text it holds at this moment.
            updateTotalItemsSize();
            goToCheckoutButton = FindViewById<ImageView>(Resource.Id.checkoutButton);
            checkoutLayout = FindViewById<ViewGroup>(Resource.Id.checkoutLayout);
            itemCounterTextView = base.FindViewById<TextView>(Resource.Id.tvCartCounter);
            this.CreateBinding(this).For(activity => activity.calculatedCount).To((MainViewModel vm) => vm.ItemsCount).Apply();
            setCounterText(calculatedCount);
            // The checkout icon, its layout and the item counter all lead to the same checkout
            // call through the safe click wrapper.
            this.safeClickImposer.Impose(goToCheckoutButton, this.checkoutClicked);
            this.safeClickImposer.Impose(checkoutLayout, this.checkoutClicked);
            this.safeClickImposer.Impose(itemCounterTextView, this.checkoutClicked);
            com.mivalin.android.core.sdk.FontsManager.Instance.overrideFont(itemCounterTextView, true);
            var image = FindViewById<ImageView>(Resource.Id.scanInstructionImage);
            SmartResolver.GetInstance<IImageExtension>().GetImage("scan_items_view_icon", image);

            var items = base.FindViewById<CustomLinearLayout>(Resource.Id.linearLayout2);
            // The items layout's Hidden state is driven by vm.ItemsCount.
            this.CreateBinding(items).For(si => si.Hidden).
            To((MainViewModel vm) => vm.ItemsCount).Apply();

            var refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.itemsRefreshLayout);
            // Pull to refresh pauses the scanner, reloads the order, and stops the refresh spinner
            // only when the view model's callback runs.
            pullToRefreshListener = new com.mivalin.android.core.sdk.PullToRefreshListener(() =>
            {
                scannerManager.Pause();
                ViewModel.RefreshOrder(() =>
                {
                    refreshLayout.Refreshing = false;
                });
            });
            refreshLayout.SetOnRefreshListener(pullToRefreshListener);
            // Lets the view model call resumeScanner once it has finished handling an item.
            ViewModel.resumeDelegate = this;
            initializeTotalsView();
        }

        /// <summary>
        /// Queues the swiped row for recovery and resets swipedPos to -1, so only one row shows its
        /// buttons at a time.
        /// </summary>
        private void BindableGroupListView_RemoveButtonsFromRow(object sender, EventArgs e)
        {
            //Remove the other row's visible delete button
            if (swipeHelper != null && swipeHelper.swipedPos != -1)
            {
                swipeHelper.recoverQueue.Add(swipeHelper.swipedPos);
                swipeHelper.recoverSwipedItem();
                swipeHelper.swipedPos = -1;
            }
        }

        private void setHeader()
        {
            headerView = base.FindViewById<com.mivalin.android.core.sdk.HeaderView>(Resource.Id.scanItemsheader);
            headerView.viewDelegate = this;
            headerView.controlDelegate = this;
        }

        /// <summary>
        /// Runs on each OnResume. The view model's DelayScanner flag is read once and then reset,
        /// so the delay applies to a single initialization only.
        /// </summary>
        void InitializeScanner()
        {
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
           
            var scanningSquareView = FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout);
            List<BarcodeType> barcodeTypes = Shared.SmartResolver.GetInstance<Shared.IBarcodeTypes>().getItems();
            scannerManager.Initialize(barcodeTypes, scanningSquareView, this.ViewModel.shouldRemoveCheckDigitAfterScan(), ViewModel.DelayScanner);
            ViewModel.DelayScanner = false;
            scannerManager.AttachOnScannedEvent(DidScanBarcode);
            scannerManager.AddManualBarcodeButton(FindViewById<RelativeLayout>(Resource.Id.recyclerViewRelatvieLayout), ViewModel.departmentItemActions, null);
            // Admin users get an extra indicator on the scanner view.
            if (this.ViewModel.GetUserLifecycleManager().IsAdmin())
            {
                scannerManager.AddAdminIndicator();
            }
            SmartLogger.info(GetType(), "InitializeScanner done");
        }

        /// <summary>
        /// After this, scannerManager is null until the next OnResume, so calls that use ?. or
        /// check for null skip the scanner.
        /// </summary>
        void DeInitializeScanner()
        {
            scannerManager.Remove();
            scannerManager = null;
        }

        void checkoutClicked()
        {
            ViewModel.GoToCheckout();
        }

        public void DidScanBarcode(object sender, BarcodeEntryParameters parameters)
        {
            handleBarcodeScanned(parameters);
        }

        /// <summary>
        /// Scans arriving while canScanItem is false are dropped. The screen is kept on from here
        /// until resumeScanner clears the flag.
        /// </summary>
        private void handleBarcodeScanned(BarcodeEntryParameters parameters, long? scannedItemId = null)
        {
            if (canScanItem)
            {
                this.RunOnUiThread(() =>
                              Window.AddFlags(WindowManagerFlags.KeepScreenOn));
                canScanItem = false;
                addItem(parameters, scannedItemId);
            }
        }

        /// <summary>
        /// Pauses the scanner before adding one unit. canScanItem is set again on a thread-pool
        /// continuation 100 ms later, which lets the next scan through even if the scanner has not
        /// yet been resumed.
        /// </summary>
        private void addItem(BarcodeEntryParameters parameters, long? scannedItemId = null)
        {
            scannerManager.Pause();
            ViewModel.AddItem(parameters, 1, scannedItemId);
          
            Task.Delay(100).ContinueWith(t =>
            {
                if (t.IsCanceled)
                    return;
                canScanItem = true;
            });
        }

        /// <summary>
        /// Acts only if back is not already being handled: not already pressed, the base intercept
        /// allows it, and the view model did not consume it. A second press within 1500 ms closes
        /// every activity in the task. For example, a press at 0 s shows the toast, and a press at
        /// 1.2 s finishes; a press at 2 s instead shows the toast again and restarts the timer.
        /// </summary>
        public override void OnBackPressed()
        {
            if (!backPressed && onInterceptBackNavigation() && !ViewModel.handledBackNavigation())
            {
                DateTime thisMoment = DateTime.Now;
                if ((thisMoment - lastPressTime).TotalMilliseconds <= doublePressInterval_ms)
                {
                    this.backPressed = true;
                    this.FinishAffinity();

                }
                Toast.MakeText(this, Resources.GetString(Resource.String.pressAgain), ToastLength.Short).Show();
                lastPressTime = thisMoment;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Cleared before the scanner is created, so later resumeScanner calls may resume it
            // again.
            this.isPausing = false;

            InitializeScanner();
        }

        protected override void OnPause()
        {
            // Set first so that a resumeScanner call arriving during teardown does not restart a
            // scanner that is being removed.
            this.isPausing = true;
            base.OnPause();
            DeInitializeScanner();
            System.GC.Collect();
        }

        protected override void OnDestroy()
        {
            // Undoes the delegate set in initializeTotalsView before bindings are cleared.
            ViewModel.removeBasketCalculationDelegate();
            this.ClearBindings(this);
            this.ClearAllBindings();
            base.OnDestroy();
        }

        void updateTotalItemsSize()
        {
            var tvCartCounter = FindViewById<TextView>(Resource.Id.tvCartCounter);

            if (tvCartCounter != null)
            {
                // The dimension comes back in pixels, so dividing by density gives dp, truncated
                // to an int. Three or more characters shrink the text to 65 %, so 20 dp becomes 13
                // dp.
                int orignalSize = (int)(Resources.GetDimension(Resource.Dimension.navbarTotaltemsInCartText) / Resources.DisplayMetrics.Density);
                if (tvCartCounter.Text.Length >= 3)
                {
                    float newSize = (orignalSize * 0.65f);
                    tvCartCounter.SetTextSize(Android.Util.ComplexUnitType.Dip, newSize);
                }
                else
                {
                    tvCartCounter.SetTextSize(Android.Util.ComplexUnitType.Dip, orignalSize);
                }
            }
        }

        /// <summary>
        /// Calls the base drawer handler directly, so the list refresh, scanner pause and
        /// menuOpened flag in this class's override do not run; only activeSpinner holds the
        /// scanner.
        /// </summary>
        public void PauseScanning()
        {
            activeSpinner = true;
            base.OnDrawerOpened(mainDrawer);
        }

        public void ResumeScanning()
        {
            activeSpinner = false;
            base.OnDrawerClosed(mainDrawer);
        }

        /// <summary>
        /// Pauses the scanner and marks the menu open so resumeScanner stays blocked while the
        /// drawer is showing.
        /// </summary>
        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            (_itemsListView as BindableGroupRecyclerView)?.CustomNotifyItemChanged(-1, -1);
            scannerManager?.Pause();
            menuOpened = true;
        }

        /// <summary>
        /// Resumes the scanner directly with false, without the popup and spinner checks in
        /// resumeScanner.
        /// </summary>
        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            scannerManager?.Resume(false);
            menuOpened = false;
        }

        private void setSelectedRow(int position)
        {
            ViewModel.setClickedRowPosition(position, true);
        }

        /// <summary>
        /// A row's add button reuses the scan gate, marking the entry as itemSelected and passing
        /// the row's item id.
        /// </summary>
        public void Add(ScannedItem scannedItem, object sender)
        {
            handleBarcodeScanned(createSelectedEntryParameters(scannedItem.scannedBarcode), scannedItem.id);
        }

        /// <summary>
        /// shouldDeleteAll removes the whole row; otherwise a single unit is deleted.
        /// </summary>
        public void Delete(ScannedItem scannedItem, bool shouldDeleteAll, object sender)
        {
            scannerManager.Pause();
            if (shouldDeleteAll)
            {
                ViewModel.deleteItemRow(scannedItem);
            }
            else
            {
                ViewModel.DeleteItem(createSelectedEntryParameters(scannedItem.scannedBarcode), scannedItem, 1);
            }
        }

        /// <summary>
        /// Builds a PopupWindow that lists quantities over the screen for the tapped row. It
        /// returns at once if a popup is already open or the scanner is gone. The scanner is paused
        /// until the popup is dismissed.
        /// </summary>
        public void showQuantitySpinner(int position, object sender)
        {
            if (showsPopup || scannerManager == null)
                return;
            ScannedItem scannedItem = this.ViewModel.ScannedItems[position];
            // Grows the value list first, so the row's current quantity always has entries below
            // and above it.
            addSpinnerValuesIfNecessary(scannedItem);
            var spinnerListView = new ListView(this);
            TextViewArrayAdapter spinnerAdapter = new TextViewArrayAdapter(this, Resource.Layout.spinner_text_view, spinnerQuantityValues);
            spinnerAdapter.textGravity = GravityFlags.Center;
            spinnerListView.Adapter = spinnerAdapter;
            ((_itemsListView as BindableGroupRecyclerView)).CustomNotifyItemChanged(-1, -1);
            this.showsPopup = true;
            scannerManager.Pause();
            LinearLayout mainLayout = base.FindViewById<LinearLayout>(Resource.Id.linearLayout2);
            Point size = new Point();
            this.WindowManager.DefaultDisplay.GetRealSize(size);
            popUp = new PopupWindow(this);
            popUp.ContentView = this.LayoutInflater.Inflate(Resource.Layout.custom_spinner_view, null);

            int height;

            // The 8 dp margin is later subtracted from the popup height; for non-default scanners
            // the navigation bar height is added to it.
            int margin = convertDpToPixel(8);

            ScannerType? currentScannerType = SmartResolver.GetInstance<IScannerChooser>()?.currentScannerType;

            // For non-default scanners, the popup is placed 68 dp plus the margin below the top of
            // the visible window frame, that is 8 dp plus 60 dp for the list.
            if (currentScannerType.HasValue && currentScannerType != ScannerType.defaultScanner)
            {
                Rect scanSquareInfo = new Rect();
                Window.DecorView.GetWindowVisibleDisplayFrame(scanSquareInfo);
                int scanSquareTop = scanSquareInfo.Top;
                int paperListMinHegiht = convertDpToPixel(60);
                height = margin + scanSquareTop + paperListMinHegiht;

                int navBarHeight = 0;
                int resourceId = this.Resources.GetIdentifier("navigation_bar_height", "dimen", "android");
                if (resourceId > 0)
                {
                    navBarHeight = this.Resources.GetDimensionPixelSize(resourceId);
                }

                margin += navBarHeight;
            }
            else
            {
                //Old code - only work for specific phones only
                if ((double)size.Y / (double)size.X == (double)1920 / (double)1080)
                {
                    height = size.Y / 2;
                }
                else
                {
                    height = (int)(size.Y / 2.5);
                }
            }

            // Horizontally the popup starts 27 dp left of the screen centre and is later set to 55
            // dp wide.
            popUp.ShowAtLocation(mainLayout, GravityFlags.NoGravity, (size.X / 2) - convertDpToPixel(27), height);

            popUp.OutsideTouchable = false;
            popUp.Touchable = true;
            // Height fills from the popup's top to the screen bottom minus the margin; for
            // example, 1920 − 960 − margin.
            popUp.Update(convertDpToPixel(55), (size.Y - height - margin));
            var spinnerListView2 = popUp.ContentView.FindViewById<ListView>(Resource.Id.spinnerListView);
            spinnerListView2.Adapter = spinnerAdapter;
            // The list starts at "1", so quantity 5 maps to index 4, which is scrolled to 250 px
            // from the top.
            spinnerListView2.SetSelectionFromTop(scannedItem.quantity - 1, 250);

            var itemClickListener = new ItemClickListener(popUp, this, scannedItem);
            spinnerListView2.OnItemClickListener = itemClickListener;

            popUp.Focusable = true;
            popUp.Update();
            // On dismiss, the popup flag is cleared, the scanner is resumed, and the click
            // listener is detached and disposed.
            popUp.SetOnDismissListener(new sdk.PopupWindowOnDismissListener(() =>
            {
                showsPopup = false;
                scannerManager.Resume(false);
                spinnerListView2.OnItemClickListener = null;
                itemClickListener.Dispose();
                itemClickListener = null;
            }));
        }

        public void hideQuantitySpinner()
        {
        }

        private void LimitSpinnerQuantity()
        {
            if (spinnerQuantityValues == null)
            {
                spinnerQuantityValues = new List<Java.Lang.ICharSequence>();
            }
            // The initial fill is the smaller of 100 and the cap, so the spinner starts with the
            // values 1 to 100.
            int maxAllowedQuantity = 90000;
            
            int initialCap = maxAllowedQuantity < 100 ? maxAllowedQuantity : 100;
            for (int i = 1; i <= initialCap; i++)
            {
                spinnerQuantityValues.Add(new Java.Lang.String(String.Format("{0}", i)));
            }
        }

        /// <summary>
        /// Extends the list when fewer than 10 values lie above the item's quantity. With 100
        /// entries and quantity 95, the values 101 to 115 are appended; quantity 85 leaves the list
        /// unchanged. The step of 20 shrinks to the room left below 90000.
        /// </summary>
        private void addSpinnerValuesIfNecessary(ScannedItem item)
        {
            int maxAllowedQuantity = 90000;
            int currentCapacity = spinnerQuantityValues.Count;
            if (currentCapacity > maxAllowedQuantity)
            {
                return;
            }
            int actualCapacity = currentCapacity;
            if (actualCapacity - item.quantity < 10)
            {
                int neededCap = actualCapacity + 20 > maxAllowedQuantity ? maxAllowedQuantity - actualCapacity : 20;
                for (int i = actualCapacity + 1; i <= (item.quantity + neededCap); i++)
                {
                    spinnerQuantityValues.Add(new Java.Lang.String(String.Format("{0}", i)));
                }
            }
        }

        public void viewCombinedItemsAction(ScannedItem scannedItem)
        {
            ViewModel.showCombinedItemsPopup(scannedItem);
        }

        /// <summary>
        /// A positive value adds that many units and a negative value deletes its absolute amount,
        /// so −3 removes 3. The scanner is paused even when the value is zero.
        /// </summary>
        public void ChangeQuantity(ScannedItem scannedItem, int newQuantity)
        {
            scannerManager.Pause();
            if (newQuantity > 0)
            {
                ViewModel.AddItem(createSelectedEntryParameters(scannedItem.scannedBarcode), newQuantity, scannedItem.id);
            }
            else if (newQuantity < 0)
            {
                ViewModel.DeleteItem(createSelectedEntryParameters(scannedItem.scannedBarcode), scannedItem, Math.Abs(newQuantity));
            }
        }

        /// <summary>
        /// The itemSelected action marks the entry as coming from a row rather than a camera scan.
        /// </summary>
        private BarcodeEntryParameters createSelectedEntryParameters(SmartBarcode barcode)
        {
            return new BarcodeEntryParameters(barcode, BarcodeEntryAction.itemSelected);
        }

        /// <summary>
        /// Always clears the keep-screen-on flag set when a scan was accepted, then resumes with
        /// true only if no drawer, popup, spinner or pause is active.
        /// </summary>
        public void resumeScanner()
        {
            this.RunOnUiThread(() =>
                Window.ClearFlags(WindowManagerFlags.KeepScreenOn));

            if (activeSpinner || showsPopup || scannerManager == null || menuOpened || isPausing)
                return;
            scannerManager.Resume(true);
        }

        private void initializeTotalsView()
        {
            var totalsHeader = SmartResolver.GetInstance<com.mivalin.android.core.sdk.IBasketCalculationTotalsView>();
            // The totals view is added and bound only when the resolved implementation is itself a
            // ViewGroup.
            if (totalsHeader is ViewGroup)
            {
                var totalsLayout = FindViewById<ViewGroup>(Resource.Id.totalsLayout);
                totalsLayout.AddView(totalsHeader as ViewGroup, new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));

                var totalsLayoutDelegate = SmartResolver.GetInstance<IBasketCalculationViewDelegate>();

                if (totalsLayoutDelegate == null || totalsHeader == null)
                        return;

                // The delegate gets the totals view and this activity. It is also handed to the
                // view model and removed again in OnDestroy.
                totalsLayoutDelegate?.Initialize(totalsHeader, this);

                this.CreateBinding(totalsHeader).For(header => header.TotalVatIncludedPrice).To((MainViewModel vm) => vm.Price).Apply();
                this.CreateBinding(totalsHeader).For(header => header.TotalVatExcludedPrice).To((MainViewModel vm) => vm.TotalGrossPrice).Apply();
                this.CreateBinding(totalsHeader).For(header => header.TotalDiscount).To((MainViewModel vm) => vm.TotalReductionPrice).Apply();
                ViewModel.setBasketCalculationDelegate(totalsLayoutDelegate);
            }
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_main_activity;
        }

        /// <summary>
        /// The passed view state is ignored; every press opens the menu.
        /// </summary>
        public void OnHeaderMenuPressed(ViewStates? state = null)
        {
            this.openMenu();
        }

        public void OnHeaderTitlePressed()
        {
        }

        public bool ShouldShowSeparators()
        {
            return false;
        }

        public Shared.MivaLin.Views.Header.HeaderViewTitleType GetTitleType()
        {
            return SmartResolver.GetInstance<Shared.MivaLin.Views.IMainViewTotalsFlag>().getTitleType();
        }

        /// <summary>
        /// Returns the drawable's integer resource id as text.
        /// </summary>
        public string GetMenuControlResource()
        {
            return Resource.Drawable.main_menu.ToString();
        }

        public GravityFlags GetTitleGravity()
        {
            return GravityFlags.Center;
        }

        /// <summary>
        /// The items component is always present and leads to checkout. The bags component is added
        /// only if HasBags is true when the header asks, and a later HasBags change reloads the
        /// list through ShouldReloadHeaderComponents.
        /// </summary>
        public List<sdk.HeaderComponent> getHeaderComponents()
        {
            List<sdk.HeaderComponent> components = new List<sdk.HeaderComponent> {
                 new sdk.HeaderComponent(Shared.MivaLin.Views.HeaderComponentType.allItems, this.bindTotalItems, checkoutClicked)
            };
            if (this.ViewModel.HasBags)
            {
                components.Add(new sdk.HeaderComponent(Shared.MivaLin.Views.HeaderComponentType.allBags, this.bindTotalBags, this.navigateToBagsScreen));
            }
            return components;
        }

        public void onTotalsHeaderAttached(IHeaderView totalsHeader)
        {
            // Binds the same three totals as initializeTotalsView, this time on the header's
            // totals view.
            this.CreateBinding(totalsHeader).For(header => header.TotalVatIncludedPrice).To((MainViewModel vm) => vm.Price).Apply();
            this.CreateBinding(totalsHeader).For(header => header.TotalVatExcludedPrice).To((MainViewModel vm) => vm.TotalGrossPrice).Apply();
            this.CreateBinding(totalsHeader).For(header => header.TotalDiscount).To((MainViewModel vm) => vm.TotalReductionPrice).Apply();
            // the header builds its components once attached to the window (after OnResume): only then can it reload them
            this.CreateBinding().For(v => v.ShouldReloadHeaderComponents).To((MainViewModel vm) => vm.HasBags).Apply();
        }

        /// <summary>
        /// Both branches bind Text to vm.CountToShow; the cast only selects which view type the
        /// binding targets.
        /// </summary>
        private void bindTotalItems(TextView textView)
        {
            if (textView is sdk.SmartScalableTextView)
            {
                this.CreateBinding((textView as sdk.SmartScalableTextView)).For(t => t.Text)
                    .To((MainViewModel vm) => vm.CountToShow).Apply();
            }
            else this.CreateBinding((textView as TextView)).For(t => t.Text)
                    .To((MainViewModel vm) => vm.CountToShow).Apply();
        }

        /// <summary>
        /// Same as bindTotalItems, with vm.BagsCount as the source.
        /// </summary>
        private void bindTotalBags(TextView textView)
        {
            if (textView is sdk.SmartScalableTextView)
            {
                this.CreateBinding((textView as sdk.SmartScalableTextView)).For(t => t.Text)
                    .To((MainViewModel vm) => vm.BagsCount).Apply();
            }
            else this.CreateBinding((textView as TextView)).For(t => t.Text)
                    .To((MainViewModel vm) => vm.BagsCount).Apply();
        }

        private void navigateToBagsScreen()
        {
            ViewModel.goToBagsScreen();
        }

        protected override void translateTextWidgets()
        {
            base.translateTextWidgets();
            // After the base class translates text widgets, all rows are redrawn so the list shows
            // the new strings.
            if (_itemsListView != null && _itemsListView is BindableGroupRecyclerView)
            {
                var adapter = (_itemsListView as BindableGroupRecyclerView).mAdapter;
                adapter.NotifyDataSetChanged();
            }
        }
    }
}
