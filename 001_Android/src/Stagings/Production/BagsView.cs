/*
 * Presents a list of bags with add, remove and quantity-picker controls, and passes every change
 * on to BagsManager. The manager calls back through IBagsViewDelegate to redraw a row or the whole
 * table. The layout is inflated on first attach, and init needs bagsManager to be set beforehand.
 * handleView must run after that to hook up the RecyclerView, the done button and the 0–100
 * quantity list. Each add, delete or picker tap records the tapped view, so refreshRow can float
 * the price change up from it.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared.MivaLin.Interfaces;
using Android.Support.V7.Widget;
using System.Collections.Generic;
using Shared;
using System;
using System.Threading.Tasks;
using System.Threading;
using Shared.MivaLin.Views;

namespace com.mivalin.android.core
{
    public class BagsView : RelativeLayout, IAddRemoveButtonsDelegate, IBagsViewDelegate
    {
        private RelativeLayout container;
        private SmartButton doneButton;
        public BagsListAdapter bagsAdapter { get; set; }
        public BagsManager bagsManager;
        private PopupWindow popUp;
        private List<int> spinnerList;
        private View lastViewUsed;

        /// <summary>
        /// Reading this always gives false; assigning any value just triggers refreshTable.
        /// </summary>
        public bool changeQuantity { get { return false; } set { refreshTable(); } }
        public bool needAnimations = false;
        public int screenWidthInPixel = 0;

        public BagsView(Context context) : base(context)
        {

        }

        public BagsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public BagsView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {

        }

        public BagsView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {

        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // The container check keeps init from inflating the layout again when the view is
            // re-attached.
            if (container == null)
                init();
        }

        public void init()
        {
            container = LayoutInflater.From(Context).Inflate(Resource.Layout.add_bags_layout, this, true) as RelativeLayout;
            bagsAdapter = new BagsListAdapter(Context);
            // init dereferences bagsManager, so the manager must be assigned before the view is
            // attached to a window.
            bagsManager.bagsViewDelegate = this;
          
        }

        public bool shouldShowBagsView()
        {
            return bagsManager.shouldShowBagsView();
        }

        public void handleView(bool needAnimations)
        {
            this.needAnimations = needAnimations;
            var bagRecyclerView = FindViewById<RecyclerView>(Resource.Id.BagsListView);
            bagsAdapter.buttonsDelegate = this;
            // The quantity list is rebuilt on every call, so repeated calls do not append
            // duplicate values.
            spinnerList = new List<int>();
            LimitSpinnerQuantity();

            bagRecyclerView.SetAdapter(bagsAdapter);
            bagRecyclerView.SetLayoutManager(new LinearLayoutManager(Context, (int)Orientation.Vertical, false));

            doneButton = FindViewById<SmartButton>(Resource.Id.BagsDoneButton);

            var safeClickImposer = new SafeClickImposer();
            // Tapping the done button, through SafeClickImposer, hands control to
            // bagsManager.doneWithBags.
            safeClickImposer.Impose(doneButton, () =>
            {
                bagsManager.doneWithBags();
            });
        }

        public void refreshRow(int row)
        {
            // A row of -1 means nothing to redraw. Any other row refreshes the whole adapter, and
            // the price animation runs only when the manager asks for it, starting from the last
            // tapped view.
            if (row != -1)
            {
                bagsAdapter.NotifyDataSetChanged();
                if (bagsManager.shouldAnimateBagsPrice(row))
                {
                    this.animatePrice(lastViewUsed, bagsManager.getPriceDifferenceForQuantityChange(row).ToString());
                }
            }
        }

        public void refreshTable()
        {
            // Rebinds the adapter to the manager's current Bags list before redrawing.
            bagsAdapter.ItemsSource = bagsManager.bagsModelInspector.Bags;
            bagsAdapter.NotifyDataSetChanged();
        }

        public async void animatePrice(View view, string priceTxt)
        {
            // Nothing is shown when animations are off or no button has been tapped yet.
            if (!needAnimations || view == null)
            {
                return;
            }

            var priceTextView = new SmartCurrencyTextView(Context);

            double doublePrice;

            // The TryParse result is ignored, so text that fails to parse shows as 0.
            double.TryParse(priceTxt, out doublePrice);
            priceTextView.Money = doublePrice;

            var viewSpot = new int[2];
            view.GetLocationOnScreen(viewSpot);

            var container = this;

            var containerSpot = new int[2];
            container.GetLocationInWindow(containerSpot);

            // x is the tapped view's screen x. y subtracts the container's window y from the
            // view's screen y.
            var x = viewSpot[0];
            var y = viewSpot[1] - containerSpot[1];

            priceTextView.SetTextSize(ComplexUnitType.Dip, 24);
            priceTextView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            container.AddView(priceTextView);
            // The label is added hidden so it is not drawn at its default position before SetX and
            // SetY run.
            priceTextView.Visibility = Android.Views.ViewStates.Invisible;


            bool isLtrLanguageDirection = bool.Parse(LanguageUtils.LocalizedString("isLtr"));

            // The background task posts two UI-thread steps about 50 ms apart. The first places
            // and shows the label. The second animates translationY to y - 120 over 550 ms (for
            // example, from y = 400 it goes to 280) and fades it out over 500 ms after a 100 ms
            // delay.
            await Task.Run(() =>
            {
                this.Post(() =>
                {
                    priceTextView.SetX(x);
                    priceTextView.SetY(y);
                    priceTextView.Visibility = Android.Views.ViewStates.Visible;
                });
                Thread.Sleep(50);
                this.Post(() =>
                {
                    var y1 = y - 120;
                    priceTextView.Animate().SetDuration(550).TranslationY(y1).Start();
                    priceTextView.Animate().SetDuration(500).Alpha(0f).SetStartDelay(100).Start();
                });
            });
        }

        private void LimitSpinnerQuantity()
        {
            // The limit is clamped to 100, so the list holds 0 through 100, which is 101 entries.
            var spinnerLimit = 90000;
            if (spinnerLimit > 100)
                spinnerLimit = 100;

            for (int i = 0; i <= spinnerLimit; i++)
            {
                spinnerList.Add(i);
            }
        }

        #region IBagsAdapterDelegate
        /// <summary>
        /// Each tap changes the quantity by exactly one, and the manager's delegate callback
        /// handles the redraw.
        /// </summary>
        public void Add(ScannedItem scannedItem, object sender)
        {
            if (sender is View)
            {
                setLastViewUsed(sender as View);
            }

            bagsManager.AddItem(scannedItem, 1);
        }

        public void Delete(ScannedItem scannedItem, bool shouldDeleteRow, object sender)
        {
            if (sender is View)
            {
                setLastViewUsed(sender as View);
            }

            bagsManager.DeleteItem(scannedItem, 1);
        }

        public void hideQuantitySpinner()
        {
            if (popUp != null)

            {
                popUp.Dismiss();
            }

        }

        public void showQuantitySpinner(Int32 position, object sender)
        {
            if (sender is View)
            {
                setLastViewUsed(sender as View);
            }

            ListView listView = new ListView(Context);
            ArrayAdapter<int> spinnerAdapter = new ArrayAdapter<int>(Context, Resource.Layout.spinner_text_view, spinnerList);
            listView.Adapter = spinnerAdapter;
            var selectedBag = bagsManager.bagsModelInspector.Bags[position];


            var point = new Android.Graphics.Point();
            (this.Context as Android.App.Activity).WindowManager.DefaultDisplay.GetRealSize(point);

            popUp = new PopupWindow(this);
            popUp.ContentView = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.custom_spinner_view, null);

            int yAxis;
            // The popup's top sits at 40% of screen height on an exact 16:9 ratio, and at one
            // third otherwise. For example, a height of 2340 on a non-16:9 screen gives 780.
            if ((double)point.Y / point.X == 16.0 / 9)
            {
                yAxis = (int)(point.Y / 2.5);
            }
            else
            {
                yAxis = point.Y / 3;
            }

            // The popup is placed at screen centre minus 27 dp. It is then resized to 55 dp wide
            // and stretched from yAxis down to 75 dp above the bottom of the screen.
            popUp.ShowAtLocation(this, GravityFlags.NoGravity, point.X / 2 - DpiToPixelConverter.Convert(27), yAxis);
            popUp.OutsideTouchable = false;
            popUp.Touchable = true;

            popUp.Update(DpiToPixelConverter.Convert(55), point.Y - yAxis - DpiToPixelConverter.Convert(75));

            ListView spinnerDropDown = popUp.ContentView.FindViewById<ListView>(Resource.Id.spinnerListView);
            spinnerDropDown.Adapter = spinnerAdapter;

            // The list starts at 0, so index quantity - 1 is the value just below the current
            // quantity; that row is scrolled to 250 px from the top.
            spinnerDropDown.SetSelectionFromTop(selectedBag.quantity - 1, 250);
            popUp.Focusable = true;
            popUp.Update();

            spinnerDropDown.OnItemClickListener = new BagsSpinnerItemClickListener(selectedBag, this);
        }

        public void viewCombinedItemsAction(ScannedItem scannedItem)
        {
        }

        /// <summary>
        /// Any add, delete or picker tap closes an open picker and remembers the tapped view for
        /// the price animation.
        /// </summary>
        private void setLastViewUsed(View view)
        {
            if (popUp != null)
            {
                popUp.Dismiss();
            }

            lastViewUsed = view;
        }
        #endregion

    }

    /// <summary>
    /// Holds the BagsView through a WeakReference, so the popup's listener does not keep the view
    /// alive.
    /// </summary>
    public class BagsSpinnerItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
    {
        ScannedItem bag;
        private WeakReference<BagsView> _weakMainView;

        public BagsSpinnerItemClickListener(ScannedItem selectedItem, BagsView mainView)
        {
            bag = selectedItem;
            _weakMainView = new WeakReference<BagsView>(mainView);
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            if (bag != null)
            {
                _weakMainView.TryGetTarget(out BagsView mainView);
                // The position equals the chosen quantity because the list runs from 0 upward, so
                // the manager receives the difference. For example, going from 3 to 5 sends +2.
                mainView.bagsManager.addQuantityFromSpinner(bag, position - bag.quantity);
                mainView.hideQuantitySpinner();
            }
        }
    } // class
}
