/*
 * Provides a popup for entering a barcode by hand, with an optional second page for selling by
 * department. ManualBarcodeView is the click listener that opens it. It offers the department page
 * only when the user is an admin in edit mode, the store allows department sale, a callback
 * exists, and departments load with at least one saleable entry. The dialog holds a horizontal
 * RecyclerView that ignores drags; the adapter supplies page 0 (ManualBarcodeViewHolder) and,
 * optionally, page 1 (SellByDepartmentViewHolder). Tab buttons switch pages and slide an
 * indicator. The isShowing and didConfirm fields are shared by the click handler, the confirm and
 * cancel callbacks and the dismiss listener, which reports whether a confirm happened.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using System.Collections.Generic;
using Shared;
using com.mivalin.devices.api;
using static Android.Views.View;
using Android.Runtime;
using Android.Content;
using Android.Text;
using Android.App;
using Android.Util;
using Android.OS;
using Android.Content.Res;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Hardware.Display;


namespace com.mivalin.android.core.sdk.controls.manualBarcode
{
    /// <summary>
    /// The barcode page. Done wraps the typed text in a Code128 SmartBarcode and passes it to
    /// onConfirm, and close calls onCancel. Neither callback closes anything here; the adapter's
    /// caller supplies that.
    /// </summary>
    class ManualBarcodeViewHolder : RecyclerView.ViewHolder, IKeyboardDismissable
    {
        private EditText barcodeEditText;
        private SmartScalableTextView closeButton;
        private SmartScalableTextView doneButton;
        public ManualBarcodeViewHolder(View itemView, Action<SmartBarcode> onConfirm, Action onCancel) : base(itemView)
        {
            barcodeEditText = itemView.FindViewById<EditText>(Resource.Id.manualBarcodeEditText);
            closeButton = itemView.FindViewById<SmartScalableTextView>(Resource.Id.cancelButton);
            doneButton = itemView.FindViewById<SmartScalableTextView>(Resource.Id.confirmButton);
            var buttons = new List<View>() { doneButton };
            var texts = new List<View>() { closeButton, barcodeEditText };
            FontsManager.Instance.overrideFonts(buttons, true);
            FontsManager.Instance.overrideFonts(texts, false);
            doneButton.SetOnClickListener(new OnClickListener(() =>
            {
                var textInput = barcodeEditText.Text;
                // Empty input is ignored even if a click gets through; the done button is also
                // disabled while the field is empty.
                if (textInput != "")
                {
                    var barcodeUtil = SmartResolver.GetInstance<IItemBarcoderUtil>();
                    var barcode = new SmartBarcode()
                    {
                        BarcodeType = BarcodeType.Code128,
                        Data = textInput
                    };
                    onConfirm?.Invoke(barcode);
                }
            }));
            closeButton.SetOnClickListener(new OnClickListener(() =>
            {
                onCancel?.Invoke();
            }));
            // The button starts disabled, and the listener below re-evaluates it on every text
            // change, enabling it for any length above 0.
            setApproveButtonEnabled(false);
            barcodeEditText.AddTextChangedListener(new OnEditTextChangeListener((s) =>
            {
                setApproveButtonEnabled(s.Length > 0);
            }));
        }

        private void setApproveButtonEnabled(bool enabled)
        {
            // The background drawable and Enabled change together, so the look always matches
            // whether the button can be clicked.
            var resource = enabled ? Resource.Drawable.layout_rounded_manual_done : Resource.Drawable.layout_rounded_manual_done_disabled;
            doneButton.SetBackgroundResource(resource);
            doneButton.Enabled = enabled;
        }

        /// <summary>
        /// Does nothing unless the edit text has focus; otherwise it hides the soft keyboard
        /// attached to that field's window.
        /// </summary>
        public void dismissKeyboard()
        {
            if (!barcodeEditText.HasFocus)
            {
                return;
            }
            var inputMethodManager = (InputMethodManager)Application.Context.GetSystemService(Android.Content.Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(barcodeEditText.WindowToken, HideSoftInputFlags.None);
        }
    }

    /// <summary>
    /// The view type equals the position: 0 is the barcode page, and 1 is the department page,
    /// which exists only when departmentOnConfirm is non-null. Holders are recorded in
    /// keyboardDelegate as they are bound, so dismissKeyboard can reach the holder for a given
    /// position.
    /// </summary>
    public class ManualButtonRecyclerAdapter : RecyclerView.Adapter
    {
        private Action<SmartBarcode> barcodeOnConfirm;
        private Action onCancel;

        private Action<Department, double> departmentOnConfirm;

        /// <summary>
        /// One slot per possible page; a slot stays null until its position has been bound.
        /// </summary>
        IKeyboardDismissable[] keyboardDelegate = new IKeyboardDismissable[2];

        public ManualButtonRecyclerAdapter(Action<SmartBarcode> barcodeOnConfirm, Action onCancel, Action<Department, double> departmentOnConfirm)
        {
            this.barcodeOnConfirm = barcodeOnConfirm;
            this.onCancel = onCancel;
            this.departmentOnConfirm = departmentOnConfirm;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Any view type other than 0 builds the department page; because GetItemViewType
            // returns the position, that is position 1.
            if (viewType == 0)
                return new ManualBarcodeViewHolder(
                    LayoutInflater.From(parent.Context).Inflate(Resource.Layout.manual_barcode_item, parent, false),
                    barcodeOnConfirm,
                    onCancel);

            return new SellByDepartmentViewHolder(
                LayoutInflater.From(parent.Context).Inflate(Resource.Layout.manual_barcode_department, parent, false),
                departmentOnConfirm,
                onCancel);
        }
        public override int ItemCount
        {
            get
            {
                if (departmentOnConfirm != null)
                    return 2;
                return 1;
            }

        }

        /// <summary>
        /// Giving each position its own view type keeps a barcode holder from being reused for the
        /// department page and the other way round.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            switch (position)
            {
                case 0:
                    setupBarcodeViewHolder(holder as ManualBarcodeViewHolder, position);
                    break;
                case 1:
                    setupDepartmentViewHolder(holder as SellByDepartmentViewHolder, position);
                    break;
            }
        }

        private void setupBarcodeViewHolder(ManualBarcodeViewHolder holder, int position)
        {
            keyboardDelegate[position] = holder;
        }

        private void setupDepartmentViewHolder(SellByDepartmentViewHolder holder, int position)
        {
            keyboardDelegate[position] = holder;
        }

        /// <summary>
        /// Forwards to the holder recorded for that position by OnBindViewHolder.
        /// </summary>
        public void dismissKeyboard (int position)
        {
            keyboardDelegate[position].dismissKeyboard();
        }
    }

    /// <summary>
    /// A linear layout manager that reports it cannot scroll either way, so user gestures do not
    /// move pages; ManualBarcodeView changes pages in code with ScrollToPosition.
    /// </summary>
    public class UnscrollableLayoutManager : LinearLayoutManager
    {
        public UnscrollableLayoutManager(Context context, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
        }

        public override bool CanScrollHorizontally()
        {
            return false;
        }

        public override bool CanScrollVertically()
        {
            return false;
        }
    }

    public class ManualBarcodeView : Java.Lang.Object, IOnTouchListener, IOnLayoutChangeListener, IOnClickListener
    {
        private Android.Widget.LinearLayout tabIndicatorContainer;
        private View tabIndicator;

        private RecyclerView recycler;
        private ManualButtonRecyclerAdapter adapter;

        private Action<SmartBarcode> onConfirm;
        private Action onShow;
        private Action<bool> onDismiss;

        DepartmentItemAction departmentItemActions;

        Context context;

        /// <summary>
        /// isShowing blocks a second popup while one is open and is cleared by the dismiss
        /// listener. didConfirm is set by the confirm callbacks and read, then reset, by that
        /// listener.
        /// </summary>
        Boolean isShowing;
        Boolean didConfirm;

        public ManualBarcodeView(Context context, Action onShow, Action<bool> onDismiss, Action<SmartBarcode> onConfirm, DepartmentItemAction departmentItemActions)
        {
            this.onShow = onShow;
            this.onDismiss = onDismiss;
            this.onConfirm = onConfirm;
            this.departmentItemActions = departmentItemActions;
            this.context = context;
        }

        public void OnClick(View v)
        {
            if(isShowing)
            {
                return; // should show only once
            }

            isShowing = true;
            didConfirm = false;
            onShow?.Invoke();

            // Admin here needs both an admin user and edit mode.
            var isAdmin = SmartResolver.GetInstance<IUserLifecycleManager>().IsAdmin() && SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode;
            // Any missing link in the order, store or configuration chain makes department sale
            // count as not allowed.
            var allowdepartmentSale = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder()?.store?.configuration?.advancedConfiguration?.allowdepartmentSale ?? false;

            Action<Department, double> localDepartmentOnConfirm = departmentItemActions?.departmentOnConfirm;
            // In the department case, the popup opens only from the asynchronous fetch callback;
            // otherwise it opens at once without the department page.
            if (isAdmin && allowdepartmentSale && localDepartmentOnConfirm != null)
            {
                getDepartments((outcome) =>
                {
                    // A failed fetch or an empty saleable list drops the department page, so the
                    // popup shows the barcode page only.
                    if (outcome != ActionHandlerOutcome.Success ||
                    SmartResolver.GetInstance<IDepartmentsModelInspector>().SaleableDepartments.Count == 0) // there are no departments to show
                        localDepartmentOnConfirm = null;
                    showManualBarcodePopop(localDepartmentOnConfirm);
                });
            }
            else
            {
                localDepartmentOnConfirm = null;
                showManualBarcodePopop(localDepartmentOnConfirm);
            }

        }

        private void showManualBarcodePopop(Action<Department, double> localDepartmentOnConfirm)
        {
            var activity = context as Activity;
            var alertDialog = VersionCheck.GetBuilder(activity);

            // Set up the inputs
            var contentView = activity.LayoutInflater.Inflate(Resource.Layout.manual_barcode_popup_view, null);

            tabIndicatorContainer = contentView.FindViewById<Android.Widget.LinearLayout>(Resource.Id.tabIndicatorContainer);
            tabIndicator = contentView.FindViewById<View>(Resource.Id.tabIndicator);

            setupPopupUI(contentView, alertDialog, localDepartmentOnConfirm);

            // Runs on every dismissal, whether by confirm or by cancel. It reopens the click gate,
            // reports whether a confirm happened, then resets the flag for the next showing.
            var listener = new DialogOnDismissListener((() =>
            {
                isShowing = false;
                onDismiss?.Invoke(didConfirm);
                didConfirm = false;
            }));

            alertDialog.SetOnDismissListener(listener);
            alertDialog.SetCanceledOnTouchOutside(false); // on touch outside shouldn't dismiss
            alertDialog.SetView(contentView);

            contentView.LayoutDirection = LayoutDirection.Locale;
            // A transparent window background lets the inflated layout's own shape and colours
            // show.
            alertDialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            alertDialog.Show();
            // Clearing these flags after Show lets the edit fields in the dialog bring up the soft
            // keyboard.
            alertDialog.Window.ClearFlags(WindowManagerFlags.NotFocusable | WindowManagerFlags.AltFocusableIm);

        }

        private void setupPopupUI(View contentView, AlertDialog dialog, Action<Department, double> localDepartmentOnConfirm)
        {
            Action<Department, double> localDepartmentOnConfirmAction = null;
            if (localDepartmentOnConfirm != null)
            {
                // The department confirm is wrapped so it sets didConfirm before Dismiss; the
                // dismiss listener then reports true, and the outer callback runs last.
                localDepartmentOnConfirmAction = (depardment, price) =>
                {
                    didConfirm = true;
                    dialog.Dismiss();
                    localDepartmentOnConfirm(depardment, price);
                };
            }

            adapter = new ManualButtonRecyclerAdapter(
                 (barcode) =>
                 {
                     didConfirm = true;
                     dialog.Dismiss();
                     onConfirm?.Invoke(barcode);
                 },
                 () =>
                 {
                     // Cancel leaves didConfirm false, so the dismiss listener reports that
                     // nothing was confirmed.
                     didConfirm = false;
                     dialog.Dismiss();
                 },
            localDepartmentOnConfirmAction);



            UnscrollableLayoutManager manager = new UnscrollableLayoutManager(context, LinearLayoutManager.Horizontal, false);

            recycler = contentView.FindViewById<RecyclerView>(Resource.Id.manualBarcodeContainer);
            var manualBarcodeImageView = contentView.FindViewById<ImageView>(Resource.Id.manualBarcodeImageView);
            var manualBarcodeTextView = contentView.FindViewById<TextView>(Resource.Id.manualBarcodeTextView);
            var manualDepartmentImageView = contentView.FindViewById<ImageView>(Resource.Id.manualDepartmentImageView);
            var manualDepartmentTextView = contentView.FindViewById<TextView>(Resource.Id.manualDepartmentTextView);
            var barcodeButton = contentView.FindViewById<LinearLayout>(Resource.Id.barcodeLayout);
            var departmentButton = contentView.FindViewById<LinearLayout>(Resource.Id.departmentLayout);

            recycler.SetLayoutManager(manager);
            recycler.SetAdapter(adapter);
            // Without a department page, its tab button is hidden.
            if (localDepartmentOnConfirmAction == null)
                departmentButton.Visibility = ViewStates.Gone;

            // With one page, the indicator is hidden. With two, its width is the container width
            // divided by 2, for example 600 px gives 300 px. If the container is not measured yet,
            // sizing waits for OnLayoutChange.
            if (adapter.ItemCount < 2)
            {
                tabIndicator.Visibility = ViewStates.Gone;
            }
            else if (tabIndicatorContainer.MeasuredWidth > 0)
            {
                setupTabIndicator();
            }
            else
            {
                tabIndicatorContainer.AddOnLayoutChangeListener(this);
            }

            // The barcode tab starts highlighted and the department tab dimmed, matching page 0.
            setColors(manualBarcodeTextView, manualBarcodeImageView, true);

            setColors(manualDepartmentTextView, manualDepartmentImageView, false);

            barcodeButton.SetOnClickListener(new OnClickListener(() =>
            {
                // The keyboard of the currently visible page is hidden before the page changes;
                // the scroll itself runs 100 ms later, while the tab colours update at once.
                adapter.dismissKeyboard(manager.FindFirstVisibleItemPosition());
                recycler.PostDelayed(() =>
                {
                    scrollToTab(0);
                }, 100);
                setColors(manualBarcodeTextView, manualBarcodeImageView, true);
                setColors(manualDepartmentTextView, manualDepartmentImageView, false);
            }));

            departmentButton.SetOnClickListener(new OnClickListener(() =>
            {
                adapter.dismissKeyboard(manager.FindFirstVisibleItemPosition());
                recycler.PostDelayed(() =>
                {
                    scrollToTab(1);
                }, 100);
                setColors(manualBarcodeTextView, manualBarcodeImageView, false);
                setColors(manualDepartmentTextView, manualDepartmentImageView, true);
                
            }));

            // OnTouch consumes touches that reach the recycler, so together with the layout
            // manager, pages move only through the tab buttons.
            recycler.SetOnTouchListener(this);

            setupContainerHeight(contentView, recycler);
        }

        /// <summary>
        /// Unregisters the layout listener so sizing runs once, splits the container width evenly
        /// between the pages, then places the indicator on page 0.
        /// </summary>
        private void setupTabIndicator()
        {
            tabIndicatorContainer.RemoveOnLayoutChangeListener(this);
            var tabWidth = tabIndicatorContainer.MeasuredWidth / adapter.ItemCount;
            tabIndicator.LayoutParameters = new LinearLayout.LayoutParams(tabWidth, LinearLayout.LayoutParams.MatchParent);
            tabIndicatorAnimation(0);
        }

        /// <summary>
        /// A chosen tab takes the chosen colour and others the disabled colour; the icon is tinted
        /// with SrcAtop, so its shape keeps its alpha.
        /// </summary>
        private void setColors(TextView textView, ImageView imageView, Boolean chosen)
        {
            var colorResource = chosen ? Resource.Color.manualBarcodeChosenCellColor : Resource.Color.manualBarcodeButtonColorDisabled;
            var color = ContextCompat.GetColor(Android.App.Application.Context, colorResource);
            Android.Graphics.Color theColor = new Android.Graphics.Color(color);
            textView.SetTextColor(theColor);
            imageView.SetColorFilter(theColor, Android.Graphics.PorterDuff.Mode.SrcAtop);
        }

        /// <summary>
        /// The content's minimum height is 70% of the visible display frame's height, and the
        /// recycler is 60 dp shorter than that. For example, a 1000 px frame gives a 700 px
        /// minimum, and the recycler gets 700 minus the pixel value of 60 dp.
        /// </summary>
        private void setupContainerHeight (View view, RecyclerView recycler = null)
        {
            Android.Graphics.Rect r = new Android.Graphics.Rect();
            (context as Activity).Window.DecorView.GetWindowVisibleDisplayFrame(r);
            var width = r.Height()  * 0.7;

            var height = width - DpiToPixelConverter.Convert(60);
            view.SetMinimumHeight((int)width);

            if(recycler != null)
            {
                var recyclerParams = recycler.LayoutParameters;
                recyclerParams.Height = (int)height;
                recycler.LayoutParameters = recyclerParams;
            }

            // Releases the Java peer of the Rect once its height has been read.
            r.Dispose();
        }

        /// <summary>
        /// Initializes the departments action handler and runs it through departmentItemActions;
        /// the popup in the department case opens only when this callback is called.
        /// </summary>
        private void getDepartments(Action<ActionHandlerOutcome> callback)
        {
            var actionHandler = SmartResolver.GetInstance<IGetDepartmentsActionHandler>();
            actionHandler.Initialize();
            departmentItemActions?.ExecuteActionHandlerAsync(actionHandler, true, (outcome) => 
            {
                callback(outcome);
            });
        }

        /// <summary>
        /// Returning true marks every touch as handled, so the recycler does not act on drags.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            return true;
        }

        private void scrollToTab (int position)
        {
            recycler?.ScrollToPosition(position);
            tabIndicatorAnimation(position);
        }

        /// <summary>
        /// The indicator is moved by position times the tab width, negated when the localized isLtr
        /// value is false. For example, with a 600 px container and 2 pages, position 1 moves it
        /// 300 px, or -300 px right to left. It does nothing before measurement or with fewer than
        /// 2 pages.
        /// </summary>
        private void tabIndicatorAnimation(int position)
        {
            if (tabIndicatorContainer.MeasuredWidth == 0)
                return;
            var count = adapter.ItemCount;

            if (count < 2)
                return;
            var tabWidth = tabIndicatorContainer.MeasuredWidth / count;
            var translation = position * tabWidth;

            var isLtr = Boolean.Parse(LanguageUtils.LocalizedString("isLtr"));
            if (!isLtr)
            {
                translation = -translation;
            }

            var animation = Android.Animation.ObjectAnimator.OfFloat(tabIndicator, "translationX", translation);
            animation.Start();
        }

        /// <summary>
        /// Only layout changes of the tab container trigger sizing, and setupTabIndicator then
        /// removes this listener.
        /// </summary>
        public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
        {
            if(v == tabIndicatorContainer)
            {
                setupTabIndicator();
            }
        }
    }
}
