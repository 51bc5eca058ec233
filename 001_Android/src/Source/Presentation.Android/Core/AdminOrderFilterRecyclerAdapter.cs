/*
 * A RecyclerView adapter that lists order status filters as checkbox rows, each with a status
 * indicator, and keeps an "All" row in step with the rest. The constructor takes the filter list
 * from the hosting AdminOrderListView's view model. A checkbox click in a view holder goes through
 * the IClickListener built around onCheckboxChange with the row's position and checked state. That
 * method sets IsChecked on the filter objects and asks the adapter to redraw the affected rows,
 * which OnBindViewHolder then draws from those flags.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    public class AdminOrderFilterRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Created once in the constructor and handed to every view holder, so every row reports to
        /// the same onCheckboxChange.
        /// </summary>
        IClickListener clickListener;
        /// <summary>
        /// Held weakly, so the adapter alone does not keep the context alive; code that reads it
        /// must cope with the target being gone.
        /// </summary>
        WeakReference<Context> _weakContext;
        List<Shared.OrderFilter> _filters;
        public List<Shared.OrderFilter> Filters
        {
            get { return _filters; }
            // Assigning a new list redraws every row; changing items inside the current list does
            // not notify by itself.
            set
            {
                _filters = value;
                NotifyDataSetChanged();
            }
        }

        public override int ItemCount
        {
            get { return Filters.Count; }
        }

        public AdminOrderFilterRecyclerAdapter(Context context)
        {
            _weakContext = new WeakReference<Context>(context);
            clickListener = new RecyclerClickListener(onCheckboxChange);
            // The context must be an AdminOrderListView; any other type leaves view null and the
            // next line throws.
            var view = context as AdminOrderListView;
            Filters = view.ViewModel.orderListModelInspector.FilterList;
        }

        /// <summary>
        /// Does nothing once the context has been collected; otherwise updates the toggled filter
        /// and then the "All" row or all rows.
        /// </summary>
        void onCheckboxChange(View view, int position, bool isChecked)
        {
            Context context;
            _weakContext.TryGetTarget(out context);
            if (context == null) return;

            var filterToToggle = Filters[position];
            filterToToggle.IsChecked = isChecked;
            // Toggling "All" copies its state to every filter, itself included, so every row may
            // change and all are rebound.
            if (filterToToggle.Status == OrderFilterStatus.All)
            {
                //just toggled "All Filters" case. set others acordingly
                foreach (var filter in Filters)
                {
                    filter.IsChecked = filterToToggle.IsChecked;
                }
                NotifyDataSetChanged();
            }
            else
            {
                //other case
                //update "All" state
                var shouldCheckAll = true;
                foreach (var filter in Filters)
                {
                    if (filter.Status != OrderFilterStatus.All && filter.IsChecked == false)
                    {
                        shouldCheckAll = false;
                        break;
                    }
                }
                // Relies on the "All" filter being the first item in the list.
                var allFilters = Filters[0];
                if (allFilters.IsChecked != shouldCheckAll)
                {
                    allFilters.IsChecked = shouldCheckAll;
                    // Only row 0 is rebound, and only when its state actually changes.
                    NotifyItemChanged(0);
                }
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as AdminOrderFilterViewHolder;

            var filter = Filters[position];
            var status = filter.Status;

            // Holders are recycled, so the extra views are hidden first; otherwise a row once
            // bound as Validated, Locked or PendingPayment would keep its icon or symbol.
            viewHolder.currencyTextView.Visibility = ViewStates.Gone;
            viewHolder.validatedImageView.Visibility = ViewStates.Gone;

            Context context;
            _weakContext.TryGetTarget(out context);

            // Statuses without a case, such as All, keep 0, and a background resource of 0 clears
            // the status view's background.
            int drawableResource = 0;
            switch (status)
            {
                case OrderFilterStatus.WaitingApproval:
                    drawableResource = Resource.Drawable.adminOrderPendingAprrovalIndication;
                break;
                case OrderFilterStatus.FailedValidation:
                    drawableResource = Resource.Drawable.adminOrderFailedVlidationIndication;
                    break;
                case OrderFilterStatus.Active:
                    drawableResource = Resource.Drawable.adminOrderActiveIndication;
                    break;
                case OrderFilterStatus.Validated:
                    drawableResource = Resource.Drawable.adminOrderValidatedIndication;
                    viewHolder.validatedImageView.SetImageDrawable(ContextCompat.GetDrawable(viewHolder.validatedImageView.Context, Resource.Drawable.approved));
                    viewHolder.validatedImageView.Visibility = ViewStates.Visible;
                    // SrcAtop recolors the icon's pixels with the status color while keeping its
                    // shape.
                    viewHolder.validatedImageView.SetColorFilter(new Color(ContextCompat.GetColor(context, Resource.Color.OrderValidatedIndication)), PorterDuff.Mode.SrcAtop);
                    break;
                case OrderFilterStatus.Locked:
                    drawableResource = Resource.Drawable.adminOrderLockedIndication;
                    viewHolder.validatedImageView.SetImageDrawable(ContextCompat.GetDrawable(viewHolder.validatedImageView.Context, Resource.Drawable.ic_lock));
                    viewHolder.validatedImageView.Visibility = ViewStates.Visible;
                    viewHolder.validatedImageView.SetColorFilter(new Color(ContextCompat.GetColor(context, Resource.Color.OrderLockedIndication)), PorterDuff.Mode.SrcAtop);
                    break;
                case OrderFilterStatus.PendingPayment:
                    drawableResource = Resource.Drawable.adminOrderPendingPaymentIndication;
                    // Pending payment shows a "$" symbol instead of an icon, tinted with its own
                    // status color.
                    viewHolder.currencyTextView.Text = "$";
                    viewHolder.currencyTextView.Visibility = ViewStates.Visible;
                    viewHolder.currencyTextView.SetTextColor(new Color(ContextCompat.GetColor(context, Resource.Color.OrderPendingPaymentIndication)));
                    break;
                case OrderFilterStatus.Paid:
                    drawableResource = Resource.Drawable.adminOrderPaidIndication;
                    break;
                case OrderFilterStatus.Finished:
                    drawableResource = Resource.Drawable.adminOrderFinishedIndication;
                    break;
            }
            viewHolder.statusView.SetBackgroundResource(drawableResource);
            viewHolder.checkbox.Key = filter.GetTitle();
            // Drawn from the filter's stored flag, so the checkbox reflects the model after each
            // rebind.
            viewHolder.checkbox.Checked = filter.IsChecked;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView attaches the row itself.
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.admin_order_filter_cell, parent, false);
            var viewHolder = new AdminOrderFilterViewHolder(itemView, clickListener);
            return viewHolder;
        }
    }

    public class AdminOrderFilterViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        protected IClickListener clickListener;

        public SmartCheckBox checkbox;
        public View statusView;
        public TextView currencyTextView;
        public ImageView validatedImageView;

        public AdminOrderFilterViewHolder(View itemView, IClickListener listener) : base(itemView)
        {
            clickListener = listener;
            checkbox = itemView.FindViewById<SmartCheckBox>(Resource.Id.checkbox);
            statusView = itemView.FindViewById<View>(Resource.Id.statusView);
            currencyTextView = itemView.FindViewById<TextView>(Resource.Id.currencyTextView);
            validatedImageView = itemView.FindViewById<ImageView>(Resource.Id.validatedImageView);
            // Only clicks on the checkbox are reported; clicks elsewhere on the row are not.
            checkbox.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            if (clickListener != null)
            {
                // AdapterPosition gives the row's current position, and Checked is read after the
                // click has happened.
                clickListener.OnCheckedChange(checkbox, AdapterPosition, checkbox.Checked);
            }
        }
    }
}
