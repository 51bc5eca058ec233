/*
 * Adapts a list of scanned items to a RecyclerView, with one extra footer row after the items.
 * Exactly one row, the one at ClickedRowPosition, is drawn with an expanded layout chosen by item
 * type; every other row uses the collapsed layout. When the ItemsSource setter receives a new
 * list, it compares the new count with lastCount to tell an insert from a delete. It then scrolls
 * to and expands the last scanned item, or the new top row, and schedules a delayed full refresh.
 * The first row can also play a one-time swipe hint that slides it sideways over a delete
 * background. That hint is coordinated through isAnimatingRow, the didAnimateRow flag kept on the
 * transaction lifecycle manager, and a weak reference to the hosting activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Views.Converters;
using RelativeLayout = Android.Widget.RelativeLayout;
using Thread = System.Threading.Thread;
using Task = System.Threading.Tasks.Task;
using com.mivalin.devices.api;

namespace com.mivalin.android.core
{
    /// <summary>
    /// RecyclerView adapter whose row layouts depend on item type and on which row is selected. It
    /// is driven by ItemsSource assignments and by buttonsDelegate callbacks.
    /// </summary>
    public class BindableGroupRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Set only in OnAttachedToRecyclerView. Binding expanded unit rows, scrolling and the cart
        /// counter resize all read it, so the adapter must be attached before those paths run.
        /// </summary>
        protected RecyclerView baseRecyclerView;
        public IAddRemoveButtonsDelegate buttonsDelegate;
        /// <summary>
        /// Weak so the adapter does not keep the activity alive. Every reader must cope with
        /// TryGetTarget yielding null or a context that is not MainActivity.
        /// </summary>
        WeakReference<Context> _weakContext;
        /// <summary>
        /// Item count seen at the previous update. itemsSourceChanged compares it with the new
        /// count to decide whether a row was inserted or deleted.
        /// </summary>
        protected int lastCount;
        IClickListener clickListener;
        bool shouldShowWithVATTextView;
        /// <summary>
        /// True while the first-row swipe hint is running. canContinueAnimation checks it, so
        /// clearing it makes the running hint stop at its next checkpoint.
        /// </summary>
        bool isAnimatingRow;

        public int ClickedRowPosition { set; get; }
        protected List<ScannedItem> _itemsSource;

        Typeface regularFont;
        Typeface boldFont;
        /// <summary>
        /// Index recorded by DeleteItemInPosition before the delete is requested; -1 means no
        /// delete by position is pending. It is consumed and reset by itemDeletedFromActiveOrder.
        /// </summary>
        int itemIndexDeleted = -1;

        /// <summary>
        /// Both managers are resolved when each adapter instance is constructed, not looked up
        /// again per call.
        /// </summary>
        IUserLifecycleManager userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
        ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        /// <summary>
        /// Backed by the transaction lifecycle manager rather than an adapter field, so the
        /// hint-done state is read from and written to that manager.
        /// </summary>
        bool didAnimateRow
        {
            set { transactionLifecycleManager.DidAnimateSwipeFirstRow = value; }
            get { return transactionLifecycleManager.DidAnimateSwipeFirstRow; }
        }

        public virtual List<ScannedItem> ItemsSource
        {
            get { return _itemsSource; }
            // Order matters: a pending hint is cancelled first, the list is swapped, any swiped
            // delete button is cleared, and only then are notifications chosen. Offline results
            // refresh everything and scroll by barcode; the very first assignment only records the
            // count without notifying; later assignments go through itemsSourceChanged.
            set
            {
                var first = _itemsSource == null;
                // If a hint is running on a list that has already been shown, clearing the flag
                // makes canContinueAnimation fail, so the hint aborts and does not act on a row
                // whose contents just changed.
                if (!first && !didAnimateRow && isAnimatingRow)
                {
                    isAnimatingRow = false;
                }
                _itemsSource = value;
                (baseRecyclerView as BindableGroupRecyclerView)?.RemoveDeleteButtonFromSwipedPos();

                Context mContext;
                _weakContext.TryGetTarget(out mContext);
                var mainView = mContext as MainActivity;
                // Reads the offline flag from the activity's view model when the context is a
                // MainActivity; otherwise it falls back to the static last-operation flag on
                // BaseViewModel.
                var lastActionWasOffline = mainView?.ViewModel.LastActionWasOffline ?? BaseViewModel.lastOperationOffline;
                if (lastActionWasOffline)
                {
                    NotifyDataSetChanged();
                    // lastCount must be kept current even on this path, otherwise the next online
                    // update would misjudge insert versus delete.
                    lastCount = _itemsSource?.Count ?? 0;
                    offlineFindItemAndScrollListTo();
                    return;
                }
                else if (first)
                {
                    // The first list only sets the baseline count. For example, 5 items sets
                    // lastCount to 5, and adding one later is seen as 5 < 6, an insert.
                    lastCount = _itemsSource?.Count ?? 0;
                    return;
                }
                itemsSourceChanged();
            }
        }

        public override int ItemCount
        {
            // The extra row is the footer. A null list gives 0 rows, so no footer either; a list
            // of 3 items gives 4 rows, with the footer at position 3.
            get { return ItemsSource != null ? ItemsSource.Count + 1 : 0; }
        }

        protected BindableGroupRecyclerAdapter()
        {
        }

        /// <summary>
        /// Fonts and the VAT presentation flag are read once here, so a later configuration change
        /// only shows in a newly built adapter.
        /// </summary>
        public BindableGroupRecyclerAdapter(Context context, IClickListener listener = null)
        {
            _weakContext = new WeakReference<Context>(context);

            clickListener = listener;
            regularFont = FontsManager.Instance.getTypeFace(context);
            boldFont = FontsManager.Instance.getTypeFace(context, true);

            // Any missing link in the configuration chain leaves the flag false, so plain unit
            // prices are shown and the with-VAT labels are hidden.
            shouldShowWithVATTextView = transactionLifecycleManager?.GetBUConfiguration()?.advancedConfiguration?.unitPriceIncludingTaxesPresentation ?? false;
        }

        /// <summary>
        /// Any position at or past the item count is the footer. Only the row at ClickedRowPosition
        /// gets a type-specific expanded layout; with ClickedRowPosition at -1 every item row is
        /// collapsed.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (position >= ItemsSource.Count)
            {
                return (int)RowTypes.FOOTER_VIEW;
            }
            var item = ItemsSource[position];
            RowTypes rowType;
            if (ClickedRowPosition == position)
            {
                // Unit and cash-register items share one expanded layout. Department items,
                // offline items and any unlisted type all fall back to the department layout.
                switch (item.type)
                {
                    case ScannedItemType.UnitItem:
                    case ScannedItemType.CashRegister:
                        rowType = RowTypes.SELECTED_UNIT_ITEM;
                        break;
                    case ScannedItemType.WeightedItem:
                        rowType = RowTypes.SELECTED_WEIGHTED_ITEM;
                        break;
                    case ScannedItemType.DepartmentItem:
                    case ScannedItemType.OfflineItem:
                        rowType = RowTypes.SELECTED_DEPARTMENT_ITEM;
                        break;
                    case ScannedItemType.FixedQuantityItem:
                        rowType = RowTypes.SELECTED_FIXED_QUANTITY_ITEM;
                        break;
                    case ScannedItemType.CombinedItem:
                        rowType = RowTypes.SELECTED_COMBINED_ITEM;
                        break;
                    default:
                        rowType = RowTypes.SELECTED_DEPARTMENT_ITEM;
                        break;
                }
            }
            else
            {
                rowType = RowTypes.COLLAPSED_ITEM;
            }
            return (int)rowType;
        }

        /// <summary>
        /// Maps each row type to its layout and view holder. An unrecognised view type returns null
        /// instead of a holder.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view;
            RecyclerView.ViewHolder viewHolder;
            switch ((RowTypes)viewType)
            {
                case RowTypes.COLLAPSED_ITEM:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scanned_item_row_collapsed, parent, false);
                    viewHolder = new CollapsedRowTemplate(view, clickListener);
                    break;

                case RowTypes.SELECTED_UNIT_ITEM:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scanned_item_row_unit_item, parent, false);
                    viewHolder = new SelectedRegularRowTemplate(view, clickListener);
                    break;

                case RowTypes.SELECTED_WEIGHTED_ITEM:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scanned_item_row_weighted_item, parent, false);
                    viewHolder = new SelectedWeightedRowTemplate(view, clickListener);
                    break;

                case RowTypes.SELECTED_DEPARTMENT_ITEM:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scanned_item_row_department_item, parent, false);
                    viewHolder = new DepartmentRowTemplate(view, clickListener);
                    break;

                case RowTypes.SELECTED_FIXED_QUANTITY_ITEM:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scanned_item_row_fixed_qty_item, parent, false);
                    viewHolder = new SelectedFixedQuantityRowTemplate(view, clickListener);
                    break;

                case RowTypes.SELECTED_COMBINED_ITEM:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scanned_item_row_combined_item, parent, false);
                    viewHolder = new SelectedCombinedItemRowTemplate(view, clickListener);
                    break;
                case RowTypes.FOOTER_VIEW:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.items_list_view_footer, parent, false);
                    viewHolder = new FooterViewTemplate(view);
                    break;
                default:
                    return null;
            }
            return viewHolder;
        }

        /// <summary>
        /// Footer holders need no data. Every item holder gets the shared steps (name, extra info
        /// reset, image, admin code, extender, hint), with the type-specific population in between.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is FooterViewTemplate) return;
            var item = ItemsSource[position];
            var viewHolder = holder as BaseRowTemplate;
            setItemName(viewHolder, item);
            // Holders are recycled, so the extra-info view is hidden on every bind. Without this
            // it could keep state from the item it showed before.
            var extraInfoTv = viewHolder.getExtraInfoTextView();
            if (extraInfoTv != null)
            {
                extraInfoTv.Visibility = ViewStates.Gone;
            }
            // Dispatches on the holder's runtime type, which OnCreateViewHolder fixed from the
            // view type, so each holder class reaches exactly one populate method.
            switch (viewHolder)
            {
                case CollapsedRowTemplate collapsedRowTemplate:
                    populateCollapsedRowViewHolder(collapsedRowTemplate, item, regularFont);
                    break;

                case SelectedRegularRowTemplate selectedRegularRowTemplate:
                    populateUnitItemRowViewHolder(selectedRegularRowTemplate, item, regularFont, boldFont, position);
                    break;

                case SelectedWeightedRowTemplate selectedWeightedRowTemplate:
                    populateWeightedItemRowViewHolder(selectedWeightedRowTemplate, item, regularFont, boldFont, position);
                    break;

                case DepartmentRowTemplate departmentRowTemplate:
                    populateDepartmentItemRowViewHolder(departmentRowTemplate, item, regularFont, boldFont, position);
                    break;

                case SelectedFixedQuantityRowTemplate selectedFixedQuantityRowTemplate:
                    populateFixedQtyItemRowViewHolder(selectedFixedQuantityRowTemplate, item, regularFont, boldFont, position);
                    break;
                case SelectedCombinedItemRowTemplate selectedCombinedItemRowTemplate:
                    populateCombinedItemRowViewHolder(selectedCombinedItemRowTemplate, item, regularFont, boldFont, position);
                    break;
            }
            // Offline and combined items get fixed drawables; every other type has its image
            // resolved from the item by ImageViewItemAssociator.
            switch (item.type)
            {
                case ScannedItemType.OfflineItem:
                    viewHolder.itemImage.SetImageResource(Resource.Drawable.OfflineMode);
                    break;
                case ScannedItemType.CombinedItem:
                    viewHolder.itemImage.SetImageResource(Resource.Drawable.bundle_row_image);
                    break;
                default:
                    new ImageViewItemAssociator().associate(viewHolder.itemImage, item);
                    break;
            }
            // Only admins see the weight signature code, with "0" shown when the item has none.
            // Other users get Invisible rather than Gone, so the row layout keeps the same space.
            if (userLifecycleManager.IsAdmin())
            {
                viewHolder.vsc.Typeface = regularFont;
                viewHolder.vsc.Text = item.getWeightSignature()?.vsc ?? "0";
                viewHolder.vsc.Visibility = ViewStates.Visible;
            }
            else
            {
                viewHolder.vsc.Visibility = ViewStates.Invisible;
            }
            // The extender is optional; if the resolver returns nothing, this step is skipped.
            SmartResolver.GetInstance<IItemRowInfoExtenderGeneralViewDelegate>()?.Initilize(viewHolder, item);
            // Called for every bind, but animateRow itself limits the hint to position 0 and to a
            // single run.
            animateRow(viewHolder, position);
        }

        protected void setItemName(BaseRowTemplate holder, ScannedItem item)
        {
            holder.itemName.Text = new ItemNameConverter().Convert(item);
        }

        /// <summary>
        /// The row's tag indicator is visible if any of deposit, age restriction, security tag or
        /// promotion applies. Invisible keeps its space when none do.
        /// </summary>
        private void populateBaseRowViewHolder(BaseRowTemplate holder, ScannedItem item)
        {
            var ageRestriction = item.ageRestriction;
            var promo = item.hasPromos;
            var discounts = item.hasDeposit || ageRestriction || item.tagged || promo;
            if (discounts)
            {
                holder.tagIndicator.Visibility = ViewStates.Visible;
            }
            else
            {
                holder.tagIndicator.Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// Collapsed rows show either the item's weight with a kilogram unit (weighted items) or a
        /// quantity. Combined items always show a quantity of "1" whatever their quantity field
        /// holds.
        /// </summary>
        protected virtual void populateCollapsedRowViewHolder(CollapsedRowTemplate holder, ScannedItem item, Typeface regularFont)
        {
            holder.itemName.Typeface = regularFont;
            bool weightedItem = item.type == ScannedItemType.WeightedItem;
            bool combinedItem = item.type == ScannedItemType.CombinedItem;
            if (weightedItem)
            {
                holder.weightTv.Typeface = regularFont;
                holder.weightTv.Text = UnitOfMeasureUtils.GetScannedItemDisplayableWeight(item);
                holder.weightUnitTv.Text = LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Kg));
                holder.tvQuantity.Visibility = ViewStates.Gone;
                holder.weightTv.Visibility = ViewStates.Visible;
                holder.weightUnitTv.Visibility = ViewStates.Visible;
            }
            else
            {
                holder.tvQuantity.Typeface = regularFont;
                holder.tvQuantity.Text = combinedItem ? "1" : $"{item.quantity}";
                holder.weightTv.Visibility = ViewStates.Gone;
                holder.weightUnitTv.Visibility = ViewStates.Gone;
                holder.tvQuantity.Visibility = ViewStates.Visible;
            }
            populateBaseRowViewHolder(holder, item);
        }

        /// <summary>
        /// The click handlers capture this bind's item and position, so they act on the row as it
        /// was when last bound until the row is rebound.
        /// </summary>
        protected void populateUnitItemRowViewHolder(SelectedRegularRowTemplate viewHolder, ScannedItem item, Typeface regularFont, Typeface boldFont, int position)
        {
            populateExpandedRowViewHolder(viewHolder, item, regularFont, boldFont, position);

            viewHolder.quantitySelector.SetTypeface(boldFont, TypefaceStyle.Bold);
            viewHolder.quantitySelector.Text = $"{item.quantity}";

            // The quantity spinner call goes through a null-conditional delegate, while the add
            // and remove handlers below call buttonsDelegate directly.
            viewHolder.quantitySelector.SetOnClickListener(new OnClickListener(() => {
                buttonsDelegate?.showQuantitySpinner(position, viewHolder.quantitySelector);
            }));

            // baseRecyclerView must already be set by OnAttachedToRecyclerView for this colour
            // lookup. SrcAtop tints only the opaque pixels of each button background.
            var highlightButtonColor = new Color(ContextCompat.GetColor(baseRecyclerView.Context, Resource.Color.MainItemsMinusAndPlusButtonsColor));
            viewHolder.addButton.SetOnClickListener(new OnClickListener(() => {
                buttonsDelegate.Add(item, viewHolder.addButton);
            }));
            viewHolder.addButton.Background.SetColorFilter(highlightButtonColor, PorterDuff.Mode.SrcAtop);

            viewHolder.removeButton.SetOnClickListener(new OnClickListener(() => {
                // The false argument tells the delegate this delete did not come from a swipe;
                // DeleteItemInPosition passes true for that case.
                buttonsDelegate.Delete(item, false, viewHolder.removeButton);
            }));
            viewHolder.removeButton.Background.SetColorFilter(highlightButtonColor, PorterDuff.Mode.SrcAtop);
        }

        /// <summary>
        /// The unit label is the short per-gram string, while the weight and its unit label are
        /// shown in kilograms.
        /// </summary>
        protected void populateWeightedItemRowViewHolder(SelectedWeightedRowTemplate viewHolder, ScannedItem item, Typeface regularFont, Typeface boldFont, int position)
        {
            populateExpandedRowViewHolder(viewHolder, item, regularFont, boldFont, position);

            viewHolder.tvPerUnit.Text = UnitOfMeasureUtils.GetPerUomStringShort(UnitOfMeasure.Gram);
            viewHolder.tvWeight.SetTypeface(boldFont, TypefaceStyle.Bold);
            viewHolder.tvWeightUnit.Typeface = regularFont;
            viewHolder.tvWeightUnit.Text = LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Kg));

            viewHolder.tvWeight.Text = UnitOfMeasureUtils.GetScannedItemDisplayableWeight(item);
        }

        protected void populateDepartmentItemRowViewHolder(DepartmentRowTemplate viewHolder, ScannedItem item, Typeface regularFont, Typeface boldFont, int position)
        {
            populateExpandedRowViewHolder(viewHolder, item, regularFont, boldFont, position);
            // Overwrites the itemPrice that populateExpandedRowViewHolder set from item.price, so
            // department rows show the sale price total instead.
            viewHolder.itemPrice.Money = item.salePrice.totalPrice;
        }

        protected void populateFixedQtyItemRowViewHolder(SelectedFixedQuantityRowTemplate viewHolder, ScannedItem item, Typeface regularFont, Typeface boldFont, int position)
        {
            populateExpandedRowViewHolder(viewHolder, item, regularFont, boldFont, position);

            viewHolder.quantityTextView.SetTypeface(boldFont, TypefaceStyle.Bold);
            // Quantity is bracketed, so a quantity of 3 shows as "[3]".
            viewHolder.quantityTextView.Text = $"[{item.quantity}]";
        }

        protected void populateCombinedItemRowViewHolder(SelectedCombinedItemRowTemplate viewHolder, ScannedItem item, Typeface regularFont, Typeface boldFont, int position)
        {
            populateExpandedRowViewHolder(viewHolder, item, regularFont, boldFont, position);
            viewHolder.quantityTextView.bold = true;
            viewHolder.quantityTextView.ValueText = $"{item.quantity}";
            viewHolder.quantityTextView.Postfix = "totalItems";
            viewHolder.quantityTextView.SetTypeface(boldFont, TypefaceStyle.Bold);
            viewHolder.viewItemsButton.SetOnClickListener(new OnClickListener(() => {
                buttonsDelegate.viewCombinedItemsAction(item);
            }));
        }

        /// <summary>
        /// Shared population for every expanded layout. It resizes the cart counter, sets the
        /// prices, and rebuilds the tags row from scratch. Optional views (unit price, per-unit
        /// label, VAT labels) are null-checked because not every expanded layout has them.
        /// </summary>
        private void populateExpandedRowViewHolder(SelectedRowTemplate holder, ScannedItem item, Typeface regularFont, Typeface boldFont, int position)
        {
            // updateTotalItemsSize assumes the context is a MainActivity; any exception is written
            // to the console and ignored so binding can go on.
            try
            {
                updateTotalItemsSize();
            }
            catch (Exception e)
            {
                Console.WriteLine("Critical error occured during scanning an item and not being on mainActivity ", e);
            }
            
            holder.itemName.Typeface = boldFont;

            var promo = item.hasPromos;
            // Deposit counts only when the item both has a deposit and carries the deposit item
            // whose price is needed below.
            var deposit = item.hasDeposit && item.depositItem != null;
            var rewards = item.rewards != null && item.rewards.Any();
            var tags = deposit || rewards || item.tagged || item.ageRestriction;

            if (holder.unitPrice != null)
            {
                holder.unitPrice.Visibility = ViewStates.Visible;
            }
            holder.itemPrice.Visibility = ViewStates.Visible;
            if (holder.tvPerUnit != null)
            {
                holder.tvPerUnit.Visibility = ViewStates.Visible;
            }

            if (item.type == ScannedItemType.OfflineItem)
            {
                if (holder.unitPrice != null)
                {
                    // Offline items have no reliable prices, so both unit and total price show 0.
                    holder.unitPrice.Money = 0;
                }
                holder.itemPrice.Money = 0;
            }
            else
            {
                if (holder.unitPrice != null)
                {
                    // With VAT presentation on, the gross unit price is used unless it holds -1,
                    // in which case the plain unit price is used. For example, a gross price of -1
                    // and a unit price of 2.50 shows 2.50.
                    var unitGrossPrice = shouldShowWithVATTextView ? (item.salePrice.unitGrossPrice == -1 ? item.unitPrice : item.salePrice.unitGrossPrice) : item.unitPrice;
                    holder.unitPrice.Money = unitGrossPrice;
                }
                holder.itemPrice.Money = item.price;
            }
            // Cleared on every bind because the tags are appended below; without this a recycled
            // row would pile up tags from earlier items.
            holder.tagsLayout.RemoveAllViews();
            // Visible when a real tag applies. A promotion alone adds a promotion tag but keeps
            // the layout Invisible, so it takes space without showing. With neither, it is Gone.
            if (tags)
            {
                holder.tagsLayout.Visibility = ViewStates.Visible;
            }
            else if (promo)
            {
                holder.tagsLayout.Visibility = ViewStates.Invisible;
                holder.tagsLayout.AddView(new PromotionTagTextView());
            }
            else
            {
                holder.tagsLayout.Visibility = ViewStates.Gone;
            }
            if (promo)
            {
                holder.tvPromo.Typeface = boldFont;
                // Only the first promotion's description is shown.
                holder.tvPromo.Text = item.promotions[0]?.description;
                holder.tvPromo.Visibility = ViewStates.Visible;
            }
            else
            {
                holder.tvPromo.Visibility = ViewStates.Gone;
            }
            if (rewards)
            {
                holder.tagsLayout.AddView(new PromotionTagTextView());
            }
            if (deposit)
            {
                holder.tvDeposit.Typeface = regularFont;
                // Deposit total is the per-item deposit times the quantity; for example 0.25 × 4
                // shows 1.00.
                holder.depositAmount.Money = item.depositItem.price * item.quantity;
                holder.tvDeposit.Visibility = ViewStates.Visible;
                holder.depositAmount.Visibility = ViewStates.Visible;
            }
            else
            {
                holder.depositAmount.Money = 0;
                holder.tvDeposit.Visibility = ViewStates.Gone;
                holder.depositAmount.Visibility = ViewStates.Gone;
            }
            if (item.tagged)
            {
                holder.tagsLayout.AddView(new SecurityTagTextView());
            }
            if (item.ageRestriction)
            {
                var ageRestrictionValue = item.ageRestrictionValue;
                TextView ageRestrictionView;
                if (ageRestrictionValue != 0)
                {
                    // A value of 0 builds the view with no number. Otherwise "0.##" drops trailing
                    // zeros, so 18 shows as "18" and 16.5 as "16.5".
                    ageRestrictionView = new AgeRestrictionTextView(ageRestrictionValue.ToString("0.##"));
                }
                else
                {
                    ageRestrictionView = new AgeRestrictionTextView();
                }
                holder.tagsLayout.AddView(ageRestrictionView);
            }

            if (holder.tvPerUnit != null)
            {
                holder.tvPerUnit.Typeface = regularFont;
            }

            if (shouldShowWithVATTextView)
            {
                if (holder.unitWithVATTextView != null)
                {
                    holder.unitWithVATTextView.Visibility = ViewStates.Visible;
                }
                if (holder.totalWithVATTextView != null)
                {
                    holder.totalWithVATTextView.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                if (holder.unitWithVATTextView != null)
                {
                    holder.unitWithVATTextView.Visibility = ViewStates.Gone;
                }
                if (holder.totalWithVATTextView != null)
                {
                    holder.totalWithVATTextView.Visibility = ViewStates.Gone;
                }
            }

            populateBaseRowViewHolder(holder, item);
        }

        /// <summary>
        /// Infers what changed from the count. A null list counts as an insert and resets lastCount
        /// to 0. Deletes are handled first; then, if a last scanned id exists, the adapter tries to
        /// scroll to it, falling back to a top insert. All other cases refresh everything.
        /// </summary>
        void itemsSourceChanged()
        {
            var itemInserted = _itemsSource != null ? lastCount < _itemsSource.Count : true;
            var itemDeleted = _itemsSource != null ? lastCount > _itemsSource.Count : false;
            lastCount = _itemsSource != null ? _itemsSource.Count : 0;

            var lastId = transactionLifecycleManager.GetLastScannedItemId();

            if (itemDeleted)
            {
                itemDeletedFromActiveOrder();
            }

            if (lastId.HasValue)
            {
                // When the item is found, scrollToPosition has already issued the notifications
                // and selected the row, so nothing more is done here.
                var found = findItemAndScrollListTo(lastId.Value, itemInserted);

                if (found)
                {
                    return;
                }
                if (itemInserted)
                {
                    itemInsertedToActiveOrder();
                    notifyChangesAfterItemAddOrRemoved();
                    return;
                }
            }

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Linear search by id. When it matches, the stored barcode and id are cleared so the same
        /// scan is not handled again on the next update.
        /// </summary>
        private bool findItemAndScrollListTo(long lastId, bool itemInserted)
        {
            foreach (ScannedItem item in _itemsSource)
            {
                if (lastId == item.id)
                {
                    transactionLifecycleManager.ClearLastScannedBarcode();
                    transactionLifecycleManager.ClearLastScannedItemId();
                    // Weighted items are always scrolled to the top instead of to their recorded
                    // position.
                    if (item.type == ScannedItemType.WeightedItem)
                    {
                        scrollToPosition(0, itemInserted);
                    }
                    else
                    {
                        scrollToPosition(item.pos, itemInserted);
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Announces a new row at the top and rebinds two rows from the old selection if it is
        /// visible. Only then does it move the selection to row 0, so that range refers to the
        /// previous selection.
        /// </summary>
        void itemInsertedToActiveOrder()
        {
            NotifyItemInserted(0);
            customNotifyItemRangeChanged(2);
            ClickedRowPosition = 0;
        }
        /// <summary>
        /// With a recorded index, only that row is removed and the selection is shifted. For
        /// example, selection 5 with index 2 deleted becomes 4, and deleting the selected row
        /// clears it to -1. Without an index, the selection is cleared and everything is rebound.
        /// </summary>
        void itemDeletedFromActiveOrder()
        {
            if (itemIndexDeleted != -1)
            {
                NotifyItemRemoved(itemIndexDeleted);
                if (ClickedRowPosition != -1)
                {
                    if (ClickedRowPosition == itemIndexDeleted)
                    {
                        ClickedRowPosition = -1;
                    }
                    else if (ClickedRowPosition > itemIndexDeleted)
                    {
                        ClickedRowPosition--;
                    }
                }
                itemIndexDeleted = -1;
                notifyChangesAfterItemAddOrRemoved();
            }
            else
            {
                ClickedRowPosition = -1;
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// The index must be recorded before asking the delegate to delete, so the list update that
        /// follows can animate this row's removal. The true argument marks the delete as coming
        /// from a swipe.
        /// </summary>
        public void DeleteItemInPosition(int position)
        {
            itemIndexDeleted = position;
            var item = ItemsSource[position];
            buttonsDelegate?.Delete(item, true);
        }


        /// <summary>
        /// Forwards the position to the view model, so it needs the context to still be a live
        /// MainActivity.
        /// </summary>
        public void OverridePrice(int position)
        {
            Context mContext;
            _weakContext.TryGetTarget(out mContext);
            (mContext as MainActivity).ViewModel.overridePrice(position);
        }
        /// <summary>
        /// The dimension comes back in pixels and is divided by density to get dp, then truncated
        /// to int. A counter text of three or more characters shrinks to 65%, so a 20 dp default
        /// becomes 13 dp.
        /// </summary>
        private void updateTotalItemsSize()
        {
            Context mContext;
            _weakContext.TryGetTarget(out mContext);
            var cartCounter = (mContext as MainActivity).FindViewById<TextView>(Resource.Id.tvCartCounter);
            var tvDefaultSize = (int)(this.baseRecyclerView.Context.Resources.GetDimension(Resource.Dimension.navbarTotaltemsInCartText) / this.baseRecyclerView.Context.Resources.DisplayMetrics.Density);
            if (cartCounter.Text.Length >= 3)
            {
                var newSize = tvDefaultSize * 0.65f;
                cartCounter.SetTextSize(ComplexUnitType.Dip, newSize);
            }
            else
            {
                cartCounter.SetTextSize(ComplexUnitType.Dip, tvDefaultSize);
            }
        }
        /// <summary>
        /// An insert rebinds two rows from the old selection and a change rebinds one. The list
        /// then scrolls, the selection moves to the target, and a delayed full refresh follows.
        /// </summary>
        private void scrollToPosition(int position, bool itemInserted)
        {
            int itemCountToNotify;
            if (itemInserted)
            {
                NotifyItemInserted(position);
                itemCountToNotify = 2;
            }
            else
            {
                NotifyItemChanged(position);
                itemCountToNotify = 1;
            }
            customNotifyItemRangeChanged(itemCountToNotify);
            var linearLayoutManager = (LinearLayoutManager)baseRecyclerView.GetLayoutManager();
            var firstVisibleItemPosition = linearLayoutManager.FindFirstVisibleItemPosition();
            // Absolute distance between the first visible row and the target. Under 10 rows
            // scrolls smoothly; otherwise it jumps. With the first visible row at 30 and a target
            // of 0, the distance is 30, so it jumps.
            var item = firstVisibleItemPosition - position;
            item = item > 0 ? item : item * -1;
            if (item < 10)
            {
                baseRecyclerView.SmoothScrollToPosition(position);
            }
            else
            {
                baseRecyclerView.ScrollToPosition(position);
            }
            ClickedRowPosition = position;
            notifyChangesAfterItemAddOrRemoved();
        }

        /// <summary>
        /// Rebinds itemCount rows starting at the current selection, but only when that selection
        /// is on screen. With the selection at -1 or off screen, nothing is sent.
        /// </summary>
        private void customNotifyItemRangeChanged(int itemCount)
        {
            var linearLayoutManager = (LinearLayoutManager)baseRecyclerView.GetLayoutManager();
            var firstVisibleItemPosition = linearLayoutManager.FindFirstVisibleItemPosition();
            var lastVisibleItemPosition = linearLayoutManager.FindLastVisibleItemPosition();
            if (ClickedRowPosition != -1 && ClickedRowPosition >= firstVisibleItemPosition &&
                ClickedRowPosition <= lastVisibleItemPosition)
            {
                NotifyItemRangeChanged(ClickedRowPosition, itemCount);
            }
        }

        /// <summary>
        /// Runs the swipe hint only for row 0 and only when it has not completed and is not already
        /// running. Each stage runs on the UI thread and checks canContinueAnimation first;
        /// compeletion clears isAnimatingRow when a check fails.
        /// </summary>
        private void animateRow(BaseRowTemplate holder, int position)
        {
            Action compeletion = () => {
                isAnimatingRow = false;
            };
            if (position != 0 || didAnimateRow || isAnimatingRow)
            {
                return;
            }
            isAnimatingRow = true;
            // First delay of 500 ms, then the delete background is built and inserted at index 0
            // of the root layout so it sits behind the row content.
            Task.Delay(500).ContinueWith(t0 =>
            {
                Context mContext;
                _weakContext.TryGetTarget(out mContext);
                var mainView = mContext as MainActivity;

                RelativeLayout removeItemLayout = null;
                ImageView removeItemImage = null;

                Action runOnMainView = () =>
                {
                    if (!canContinueAnimation(holder))
                    {
                        compeletion();
                        return;
                    }
                    removeItemLayout = new RelativeLayout(mContext);
                    removeItemLayout.Background = ContextCompat.GetDrawable(mContext, Resource.Drawable.delete_background_layout);
                    removeItemImage = new ImageView(mContext);
                    var removeImageLayout = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
                    removeImageLayout.AddRule(LayoutRules.AlignParentEnd);
                    removeImageLayout.AddRule(LayoutRules.CenterVertical);
                    removeImageLayout.MarginEnd = DpiToPixelConverter.Convert(25);
                    removeItemImage.SetImageResource(Resource.Drawable.TrashCanSmall);
                    removeItemLayout.AddView(removeItemImage, removeImageLayout);
                    holder.rootLayout.AddView(removeItemLayout, 0, new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent, FrameLayout.LayoutParams.MatchParent));
                };

                mainView.RunOnUiThread(runOnMainView);
                // Cleanup removes the background layout and resets the row's horizontal offset. It
                // is used both on abort and after the hint finishes.
                Action removeDeleteBackground = () =>
                {
                    if (removeItemLayout != null)
                    {
                        removeItemLayout.RemoveAllViews();
                        holder.rootLayout?.RemoveView(removeItemLayout);
                        removeItemLayout = null;
                    }
                    removeItemImage = null;
                    if (holder.constraintLayout != null)
                    {
                        holder.constraintLayout.TranslationX = 0;
                    }
                };
                var duration = 500;
                var padding = DpiToPixelConverter.Convert(80);
                // Direction follows the localized "isLtr" string: left-to-right slides the row 80
                // dp toward negative X, right-to-left slides it the other way.
                var isLtr = bool.Parse(LanguageUtils.LocalizedString("isLtr"));
                var translation = isLtr ? -padding : padding;

                var delayTime = 1000;
                // After a further 1000 ms the row slides out over 500 ms and, after 530 ms, slides
                // back. After another 530 ms, didAnimateRow is set and the background removed, so
                // the hint does not play again.
                Task.Delay(delayTime).ContinueWith(async t =>
                {
                    if (!canContinueAnimation(holder))
                    {
                        compeletion();
                        if (mainView != null && !mainView.IsDestroyed)
                        {
                            mainView.RunOnUiThread(removeDeleteBackground);
                        }
                        return;
                    }
                    // The check is repeated both on the worker and inside the UI-thread post,
                    // because the activity or flag can change between scheduling and running.
                    Action runOnMainView1 = () =>
                    {
                        if (!canContinueAnimation(holder))
                        {
                            compeletion();
                            return;
                        }
                        mainView.RunOnUiThread(() =>
                        {
                            if (!canContinueAnimation(holder))
                            {
                                compeletion();
                                return;
                            }
                            holder.constraintLayout.Animate().TranslationX(translation).SetDuration(duration).Start();
                        });
                    };
                    await Task.Run(runOnMainView1);
                    await Task.Delay(TimeSpan.FromMilliseconds(duration + 30)).ContinueWith(t1 =>
                    {
                        Action runOnMainView2 = () =>
                        {
                            if (!canContinueAnimation(holder))
                            {
                                compeletion();
                                return;
                            }
                            mainView.RunOnUiThread(() =>
                            {
                                if (!canContinueAnimation(holder))
                                {
                                    compeletion();
                                    return;
                                }
                                holder.constraintLayout.Animate().TranslationX(0).SetDuration(duration).Start();
                            });
                        };
                        runOnMainView2();
                    });
                    await Task.Delay(TimeSpan.FromMilliseconds(duration + 30)).ContinueWith(t2 =>
                    {
                        Action runOnMainView3 = () =>
                        {
                            // didAnimateRow is set before the final check, so a hint that reaches
                            // this stage counts as done even if the check then fails.
                            didAnimateRow = true;
                            removeDeleteBackground();
                            if (!canContinueAnimation(holder))
                            {
                                compeletion();
                                return;
                            }
                        };
                        if (!canContinueAnimation(holder))
                        {
                            compeletion();
                            if (mainView != null && !mainView.IsDestroyed)
                            {
                                mainView.RunOnUiThread(removeDeleteBackground);
                            }
                            return;
                        }
                        mainView.RunOnUiThread(runOnMainView3);
                    });
                });
            });
        }

        /// <summary>
        /// The hint may only go on while it is still flagged as running, the holder and its root
        /// layout exist, and the context is a MainActivity that is neither finishing nor destroyed.
        /// </summary>
        bool canContinueAnimation(BaseRowTemplate holder)
        {
            Context mContext;
            _weakContext.TryGetTarget(out mContext);
            var mainView = mContext as MainActivity;
            return isAnimatingRow &&
                   holder != null &&
                   holder.rootLayout != null &&
                   mainView != null &&
                   !mainView.IsFinishing &&
                   !mainView.IsDestroyed;
        }

        /// <summary>
        /// Waits 350 ms on a worker thread, then posts a full refresh to the UI thread, so the full
        /// rebind lands after the item-level notifications issued just before it.
        /// </summary>
        async void notifyChangesAfterItemAddOrRemoved()
        {
            await Task.Run(() =>
            {
                Thread.Sleep(350);
                Context mContext;
                _weakContext.TryGetTarget(out mContext);
                var mainView = mContext as MainActivity;

                mainView.RunOnUiThread(NotifyDataSetChanged);
            });
        }

        /// <summary>
        /// Used after offline updates, which have already refreshed everything. It matches an item
        /// on both the stored barcode data and the stored id, clears both, selects the row and
        /// scrolls smoothly. Weighted items go to position 0.
        /// </summary>
        protected bool offlineFindItemAndScrollListTo()
        {
            var barcode = transactionLifecycleManager.GetLastScannedBarcode();
            var lastScannedItemId = transactionLifecycleManager.GetLastScannedItemId();
            // Returns false without touching the stored values when there is no barcode or no
            // list.
            if (barcode == null || _itemsSource == null)
            {
                return false;
            }
            foreach (var item in _itemsSource)
            {
                var sData = item.scannedBarcode.Data;
                if (!barcode.Equals(sData))
                {
                    continue;
                }
                if (lastScannedItemId != item.id) continue;

                transactionLifecycleManager.ClearLastScannedBarcode();
                transactionLifecycleManager.ClearLastScannedItemId();
                var pos = item.type == ScannedItemType.WeightedItem ? 0 : item.pos;
                ClickedRowPosition = pos;
                baseRecyclerView.SmoothScrollToPosition(pos);
                return true;

            }
            return false;
        }

        /// <summary>
        /// This is the only place baseRecyclerView is set; the base call comes after the field is
        /// stored.
        /// </summary>
        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
            baseRecyclerView = recyclerView;
            base.OnAttachedToRecyclerView(recyclerView);
        }

        /// <summary>
        /// On explicit disposal the adapter drops its list, context, view and listener references
        /// and disposes both typefaces it loaded in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _itemsSource = null;
                _weakContext = null;
                baseRecyclerView = null;
                clickListener = null;
                boldFont?.Dispose();
                regularFont?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
