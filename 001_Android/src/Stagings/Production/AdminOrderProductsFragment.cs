/*
 * Shows the products of an admin order as a vertical list with one row per scanned item, followed
 * by an invisible footer row, and offers a floating button that opens a menu of sort options. The
 * fragment creates the adapter when its view is built and hands it whatever item list it already
 * holds. After that, each list assigned through the scannedItems property is pushed to the adapter
 * and redrawn on the UI thread. Picking a sort option asks the view model's order inspector to
 * sort the items, then closes the menu. Tapping an item row opens an item info dialog.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Renderscripts;
using Android.Support.Design.Widget;
using com.mivalin.android.core.sdk;
using Java.Lang;
using Shared;
using Shared.MivaLin.Views.Converters;
using System;
using System.Collections.Generic;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Media;
using System.Linq;
using Color = Android.Graphics.Color;
using Object = Java.Lang.Object;
using TextView = Android.Widget.TextView;
using Fragment = Android.App.Fragment;
using Android.Views;
using Android.Widget;
using Android.Support.Transitions;

namespace com.mivalin.android.core
{

    /// <summary>
    /// Rows at positions below the item count bind to scanned items, and the single extra position
    /// at the end is the footer, so every lookup by position first rules the footer out.
    /// </summary>
    public class AdminOrderProductsRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Holds the same list object given to SetupData; the adapter does not copy it.
        /// </summary>
        List<ScannedItem> scannedItems = new List<ScannedItem>();
        /// <summary>
        /// Kept weak so the adapter does not hold the context alive; getColor falls back to black
        /// once the context has been collected.
        /// </summary>
        private WeakReference<Context> weakContext;
        /// <summary>
        /// One listener, shared by every item view holder, that sends clicks to OnRowClicked with
        /// the clicked position.
        /// </summary>
        private IClickListener clickListener;

        public AdminOrderProductsRecyclerAdapter(Context context)
        {
            this.weakContext = new WeakReference<Context>(context);
            clickListener = new RecyclerClickListener(OnRowClicked);
        }

        /// <summary>
        /// Only swaps the list; the caller must call NotifyDataSetChanged for the rows to redraw,
        /// as the fragment's setter does.
        /// </summary>
        public void SetupData(List<ScannedItem> scannedItems)
        {
            this.scannedItems = scannedItems;
        }

        public override int ItemCount
        {
            get
            {
                return (scannedItems?.Count ?? 0) + 1;   // This is the last Item in the list --> bottom footer
            }
        }

        /// <summary>
        /// Footer holders have nothing to bind. For item rows this sets fonts, the quantity text,
        /// the prices, the reliability badge and the image, then gives an optional extender a
        /// chance to add to the row.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is FooterViewTemplate)
            {
                return;
            }

            var viewHolder = holder as AdminOrderProductsViewHolder;
            ScannedItem scannedItem = scannedItems[position];

            var customFontTextViews = new List<View>()
            { 
                viewHolder.itemNameTextView,
                viewHolder.extraInfoTextView,
                viewHolder.starterTextView,
                viewHolder.perUnitTextView
            };

            var customMediumFontTextViews = new List<View>()
            {
                viewHolder.unitPriceTextView,
                viewHolder.itemReliabilityTextView

            };

            FontsManager.Instance.overrideFonts(customFontTextViews, false);
            FontsManager.Instance.overrideFonts(customMediumFontTextViews, true);

            // The unit price line matters only when it can differ from the row price, which is for
            // several units or a weighed item; a single plain unit hides it.
            if (scannedItem.quantity > 1 || scannedItem.type == ScannedItemType.Weighted)
            {
                viewHolder.starterTextView.Visibility = ViewStates.Visible;
                viewHolder.unitPriceTextView.Visibility = ViewStates.Visible;
                viewHolder.perUnitTextView.Visibility = ViewStates.Visible;

                // Weighed items show a price per kilo, while counted items use the "unit" string
                // key.
                string uom = scannedItem.type == ScannedItemType.Weighted ? UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Kilo) : "unit";
                var text = string.Format(LanguageUtils.LocalizedString("adminProductsPerUnit"), LanguageUtils.LocalizedString(uom));
                viewHolder.perUnitTextView.Text = text;
            }
            else
            {
                // Invisible rather than Gone, so the hidden labels keep their space and the row
                // layout does not shift between rows.
                viewHolder.starterTextView.Visibility = ViewStates.Invisible;
                viewHolder.unitPriceTextView.Visibility = ViewStates.Invisible;
                viewHolder.perUnitTextView.Visibility = ViewStates.Invisible;
            }

            viewHolder.itemNameTextView.Text = new ItemNameConverter().Convert(scannedItem);
            viewHolder.extraInfoTextView.SetText(GenerateAttributedCountText(scannedItem), TextView.BufferType.Spannable);
            viewHolder.unitPriceTextView.Money = scannedItem.unitPrice;
            viewHolder.itemPriceTextView.Money = scannedItem.price;

            var reliability = new ReliabilityConverter().ConvertReliability(scannedItem);
            checkReliabilityStatus(viewHolder.itemReliabilityTextView, reliability, scannedItem.type == ScannedItemType.Weighted);

            new ImageViewItemAssociator().associate(viewHolder.itemImageView, scannedItem);

            // No resolved extender means the null-conditional call is skipped and the row stays as
            // bound above.
            var itemRowInfoExtender = SmartResolver.GetInstance<IItemRowInfoExtenderAdminProductsTabViewDelegate>();
            itemRowInfoExtender?.Initilize(viewHolder, scannedItem);
        }

        /// <summary>
        /// Only the two row types from GetItemViewType are handled: item rows get the shared click
        /// listener, and the footer uses an invisible layout.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView;

            switch ((RowTypes)viewType)
            {
                case RowTypes.COLLAPSED_ITEM:
                    itemView = LayoutInflater.From(parent.Context)
                                             .Inflate(Resource.Layout.admin_order_tab_products_row, parent, false);

                    return new AdminOrderProductsViewHolder(itemView, clickListener);

                case RowTypes.FOOTER_VIEW:
                    itemView = LayoutInflater.From(parent.Context)
                                             .Inflate(Resource.Layout.recycler_view_invisible_footer, parent, false);
                    return new FooterViewTemplate(itemView);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Any position at or past the item count is the footer. With 3 items, positions 0 to 2 are
        /// items and position 3 is the footer.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (position >= scannedItems.Count)
            {
                return (int) RowTypes.FOOTER_VIEW;
            }

            return (int)RowTypes.COLLAPSED_ITEM;
        }

        /// <summary>
        /// The footer position is ignored, so only real items open the info dialog.
        /// </summary>
        private void OnRowClicked(View v, int position)
        {
            if (position >= scannedItems.Count)
            {
                return;
            }

            var scannedItem = scannedItems[position];
            SmartPopup.Instance.ShowItemInfoDialog(scannedItem);
        }

        /// <summary>
        /// Builds the quantity text and bolds the quantity inside it. For 3 counted units, "3"
        /// fills the localized "multiUnits" format and the span covers that "3". A quantity of 1 or
        /// less, zero included, uses "singleUnit". Weighed items use the displayable weight and the
        /// weight-with-unit format.
        /// </summary>
        private Android.Text.SpannableStringBuilder GenerateAttributedCountText(ScannedItem scannedItem)
        {
            double doubleQuantity = scannedItem.quantity;
            var textQuantity = doubleQuantity.ToString();
            var quantityFormat = "";

            if(scannedItem.type == ScannedItemType.Weighted)
            {
                textQuantity = UnitOfMeasureUtils.GetScannedItemDisplayableWeight(scannedItem); 
                quantityFormat = UnitOfMeasureUtils.GetFormattableWeightWithUomString();
            }
            else
            {
                if (doubleQuantity > 1)
                {
                    quantityFormat = LanguageUtils.LocalizedString("multiUnits");
                }
                else
                {
                    quantityFormat = LanguageUtils.LocalizedString("singleUnit");
                }
            }

           var extraInfoText = string.Format(quantityFormat, textQuantity);

            Android.Text.SpannableStringBuilder spannableText = new Android.Text.SpannableStringBuilder(extraInfoText);
            // IndexOf finds the first place the quantity text appears, and the bold span starts
            // there and runs the length of the quantity.
            int indexOfBoldText = extraInfoText.IndexOf(textQuantity);
            spannableText.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), indexOfBoldText, indexOfBoldText + textQuantity.Length, Android.Text.SpanTypes.ExclusiveExclusive);
         
            return spannableText;
        }

        /// <summary>
        /// By default the badge is Gone, with resource 0 and colour 0, which clears the background
        /// and gives black through getColor. Only items that are not weighed and not fully reliable
        /// get the visible not-reliable style and key. Weighed items are never flagged.
        /// </summary>
        private void checkReliabilityStatus(SmartTextView reliabilityTextView, Reliability reliability, bool isWeighted)
        {
            var backgroundVisibility = ViewStates.Gone;
            var resourceId = 0;
            var colorResource = 0;
            var key = "reliable";

            if (!isWeighted && reliability != Reliability.FULLY_RELIABLE)
            {
                backgroundVisibility = ViewStates.Visible;
                resourceId = Resource.Drawable.itemNotReliableBackground;
                colorResource = Resource.Color.OrderStatusNotReliableTextColor;
                key = "notReliable";
            }

            reliabilityTextView.Visibility = backgroundVisibility;
            reliabilityTextView.SetBackgroundResource(resourceId);
            reliabilityTextView.SetTextColor(getColor(colorResource));
            reliabilityTextView.Key = key;
      
        }

        /// <summary>
        /// Returns black when the context is gone or when no colour resource was chosen (0).
        /// Otherwise it resolves the resource against the live context.
        /// </summary>
        private Color getColor(Int32 colorResource)
        {
            Context context;
            weakContext.TryGetTarget(out context);

            if (context == null || colorResource == 0)
            {
                return Color.Black;
            }
            else
            {
                var color = ContextCompat.GetColor(context, colorResource);
                return new Android.Graphics.Color(color);
            }
        }
    }

    /// <summary>
    /// Holds the items and the adapter, and manages the sort menu. The adapter is created in
    /// OnCreateView and set to null in OnDetach.
    /// </summary>
    public class AdminOrderProductsView : Fragment
    {
        public AdminOrderDetailsViewModel ViewModel;

        private const int animationDuration = 300;
        /// <summary>
        /// False while the menu is closed. transitionFloatingSubmenu reads it to choose the new
        /// state and then flips it.
        /// </summary>
        private bool floatingButtonsAppear;
        private Transition fadeAnimationTransition;

        AdminOrderProductsRecyclerAdapter adapter;

        private FloatingActionButton floatingActionButton;
        private LinearLayout floatingButtonSubmenu;
        private TextView submenuScanningOrderTextView;
        private TextView submenuReliabilityTextView;
        private TextView submenuAlphabeticallyTextView;  
        private TextView submenuTotalPriceTextView;
        private ViewGroup shadowView;

        private List<ScannedItem> _scannedItems;
        /// <summary>
        /// Always stores the list. The adapter is updated only if it exists and the context is an
        /// Activity; otherwise initializeRecyclerView picks the stored list up later.
        /// </summary>
        public List<ScannedItem> scannedItems {

            get
            {
                return this._scannedItems;
            }

            set
            {
                this._scannedItems = value;

                if (adapter == null)
                {
                    return;
                }

                if(Context != null && Context is Android.App.Activity)
                {
                    (Context as Android.App.Activity).RunOnUiThread(() => {
                        this.adapter.SetupData(value);
                        this.adapter.NotifyDataSetChanged();
                    });
                }           
            }
        }

        /// <summary>
        /// The view model is created and started here, before OnCreate calls OnViewCreate on it.
        /// </summary>
        public AdminOrderProductsView() : base()
        {
            ViewModel = new AdminOrderDetailsViewModel();
            ViewModel.Start();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel.OnViewCreate();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = inflater.Inflate(Resource.Layout.fragment_admin_order_tab_products, container, false);

            initializeRecyclerView(rootView);

            floatingActionButton = rootView.FindViewById<FloatingActionButton>(Resource.Id.floatingActionButton);
            floatingButtonSubmenu = rootView.FindViewById<LinearLayout>(Resource.Id.floatingButtonSubmenu);

            // The menu is wired only when the inflated layout contains both the button and the
            // menu container.
            if (floatingActionButton != null && floatingButtonSubmenu != null) {
                setFloatingActionButton(rootView);
            }

            return rootView;
        }

        /// <summary>
        /// The button and the shadow behind the menu share one toggle handler, so tapping outside
        /// the menu also closes it. All four sort labels share one handler that tells them apart by
        /// view.
        /// </summary>
        private void setFloatingActionButton(View rootView)
        {
            // Initialise views
            submenuScanningOrderTextView = rootView.FindViewById<TextView>(Resource.Id.submenuScanningOrderTextView);
            submenuReliabilityTextView = rootView.FindViewById<TextView>(Resource.Id.submenuReliabilityTextView);
            submenuAlphabeticallyTextView = rootView.FindViewById<TextView>(Resource.Id.submenuAlphabeticallyTextView);
            submenuTotalPriceTextView = rootView.FindViewById<TextView>(Resource.Id.submenuTotalPriceTextView);
            shadowView = rootView.FindViewById<ViewGroup>(Resource.Id.shadowView);

            // Initialise transition for submenu animation
            fadeAnimationTransition = new Fade();
            // Each target fades over 300 ms when transitionFloatingSubmenu changes its visibility.
            fadeAnimationTransition.SetDuration(animationDuration);
            fadeAnimationTransition.AddTarget(shadowView);
            fadeAnimationTransition.AddTarget(floatingButtonSubmenu);
            fadeAnimationTransition.AddTarget(floatingActionButton);

            // Set Onclick for floating button
            var onSubmenuOpenCloseButtonClicked = new OnClickListener(transitionFloatingSubmenu);
            floatingActionButton.SetOnClickListener(onSubmenuOpenCloseButtonClicked);
            shadowView.SetOnClickListener(onSubmenuOpenCloseButtonClicked);

            // Set Onclick for submenu views
            var onSubmenuItemClicked = new OnClickListener(this.onSubmenuItemClicked);
            submenuScanningOrderTextView.SetOnClickListener(onSubmenuItemClicked);
            submenuReliabilityTextView.SetOnClickListener(onSubmenuItemClicked);
            submenuAlphabeticallyTextView.SetOnClickListener(onSubmenuItemClicked);
            submenuTotalPriceTextView.SetOnClickListener(onSubmenuItemClicked);
        }

        /// <summary>
        /// Starting the delayed transition on the parent of the fragment's view before changing
        /// visibility makes the change animate with the fade. On the first call the flag is false,
        /// so the menu and shadow become Visible, the icon changes from sort to cancel, and the
        /// flag becomes true. The next call reverses all of this.
        /// </summary>
        private void transitionFloatingSubmenu()
        {
            TransitionManager.BeginDelayedTransition((ViewGroup)View.Parent, fadeAnimationTransition);

            ViewStates onSubmenuApperedVisibility = floatingButtonsAppear ? ViewStates.Gone : ViewStates.Visible;
            if (floatingButtonSubmenu != null)
            {
                floatingButtonSubmenu.Visibility = onSubmenuApperedVisibility;
            }
            shadowView.Visibility = onSubmenuApperedVisibility;

            var sortSubmenuImage = ContextCompat.GetDrawable(Context, Resource.Drawable.sortSubmenu);
            var cancelXImage = ContextCompat.GetDrawable(Context, Resource.Drawable.cancelXbutton);
            var previousImage = floatingButtonsAppear ? cancelXImage : sortSubmenuImage;
            // The icon is always the opposite of the previous one: cancel while the menu is open,
            // sort while it is closed.
            var newImage = previousImage == sortSubmenuImage ? cancelXImage : sortSubmenuImage;

            floatingActionButton?.SetImageDrawable(newImage);

            floatingButtonsAppear = !floatingButtonsAppear;
        }

        private void onSubmenuItemClicked(View view)
        {
            // A tap from any view not matched below leaves this starting value.
            var selectedOption = ProductsFloatingSubmenuType.OSSO;  // default value

            if (view == submenuScanningOrderTextView)
            {
                selectedOption = ProductsFloatingSubmenuType.OSSO;
            }
            else if (view == submenuReliabilityTextView)
            {
                selectedOption = ProductsFloatingSubmenuType.ORO;
            }
            else if (view == submenuTotalPriceTextView)
            {
                selectedOption = ProductsFloatingSubmenuType.OTPO;
            }
            else if (view == submenuAlphabeticallyTextView)
            {
            selectedOption = ProductsFloatingSubmenuType.AO;
            }

            // Sorting is left to the view model's inspector. The menu is open when one of its
            // items is tapped, so the toggle that follows closes it.
            ViewModel.GetIOrderDetailsModelInspector().SortItems(selectedOption);

            transitionFloatingSubmenu();
        }

        private void initializeRecyclerView(View rootView)
        {
            var recycler = rootView.FindViewById<RecyclerView>(Resource.Id.itemsRecyclerView);

            // An adapter that already exists is reused. After OnDetach a new one is built for the
            // new context, seeded with any list already held.
            if (adapter == null)
            {
                adapter = new AdminOrderProductsRecyclerAdapter(rootView.Context);

                if (_scannedItems != null)
                {
                    adapter.SetupData(_scannedItems);
                }
            }

            // Vertical and not reversed, so rows run top to bottom with the footer last.
            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(rootView.Context, LinearLayoutManager.Vertical, false);
            recycler.SetLayoutManager(linearLayoutManager);
            recycler.SetAdapter(adapter);

            FooterlessDividerItemDecoration footerlessDividerItemDecoration = new FooterlessDividerItemDecoration(rootView.Context, linearLayoutManager.Orientation);  // add divider below item rows, excluding bottom footer
            recycler.AddItemDecoration(footerlessDividerItemDecoration);
        }

        /// <summary>
        /// Redraws the rows on return to the fragment, which picks up changes made to the shared
        /// list while it was paused.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            if (adapter != null)
            {
                adapter.NotifyDataSetChanged();
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            // With the adapter cleared, the scannedItems setter only stores new lists until the
            // next OnCreateView builds a fresh adapter.
            adapter = null;
        }

    }  // class

   
} //namespace
