/*
 * Shows admin order rows in a RecyclerView. The adapter's SmartOrders list is bound through
 * MvvmCross to the view model's FilteredOrderes, and each time that list is replaced the whole
 * list is redrawn. OnCreateViewHolder builds each row from the adminOrderCell layout, and
 * OnBindViewHolder fills it in according to the order's filter status. A tap goes from the
 * holder's OnClick to the shared click listener and then to onRowClicked. That method looks up the
 * order at the tapped position and hands it to the hosting AdminOrderListView's view model.
 */
using System;
using System.Collections.Generic;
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
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    public class AdminOrdersListRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Held weakly so the adapter does not keep the activity alive; onRowClicked and
        /// OnBindViewHolder both read it back with TryGetTarget.
        /// </summary>
        WeakReference<Context> _weakContext;
        /// <summary>
        /// Created once in the constructor and given to every row holder, so all rows report taps
        /// to onRowClicked.
        /// </summary>
        IClickListener clickListener;


        private List<OrderHeaderType> _smartOrders;
        /// <summary>
        /// Setting a new list, null included, calls NotifyDataSetChanged, so the whole list is
        /// rebound rather than updated item by item. Changes made inside the same list instance
        /// raise nothing here.
        /// </summary>
        public List<OrderHeaderType> SmartOrders
        {
            get
            {
                return _smartOrders;
            }
            set
            {
                _smartOrders = value;
                NotifyDataSetChanged();
            }
        }

        public AdminOrdersListRecyclerAdapter(Context context)
        {
            _weakContext = new WeakReference<Context>(context);


            clickListener = new RecyclerClickListener((view, position) => onRowClicked(view, position));
            // The cast requires the passed context to be an AdminOrderListView. The binding pushes
            // the view model's FilteredOrderes into SmartOrders whenever it changes.
            var set = (context as AdminOrderListView).CreateBinding(this)
                .For(a => a.SmartOrders)
                .To<AdminOrderListViewModel>(vm => vm.orderListModelInspector.FilteredOrderes)
                .Apply();


        }



        /// <summary>
        /// The position is checked against the current list because a holder can report -1 (no
        /// position) or a stale index after the list was replaced. A null order at that index is
        /// ignored.
        /// </summary>
        void onRowClicked(Android.Views.View view, int position)
        {
            Context context;
            _weakContext.TryGetTarget(out context);
            if (this.SmartOrders != null && position >= 0 && position < this.SmartOrders.Count)
            {
                var order = this.SmartOrders[position];
                if (order != null)
                {

                    (context as AdminOrderListView).ViewModel.orderSelected(order); 

                }
            }
        }

        public override int ItemCount
        {
            get
            {
                // A null list shows as an empty list rather than failing.
                return SmartOrders?.Count ?? 0;
            }
        }

        /// <summary>
        /// Holders are reused between rows. So every part that some status may show is hidden
        /// first, and only the matching branch below turns it back on.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var order = SmartOrders[position];
            AdminOrderRowViewHolder myHolder = holder as AdminOrderRowViewHolder;


            myHolder.failedValidationTextView.Visibility = ViewStates.Gone;
            myHolder.validatedImageView.Visibility = ViewStates.Gone;
            myHolder.orderIdTextView.Text = order.id.ToString() ?? "";
            // Exactly one item picks the singleItem text; any other count, zero included, picks
            // multiItems. For example, totalItems 3 gives the multiItems text with 3 in place of
            // {0}.
            if (order.totalItems == 1)
            {
                myHolder.itemsTextView.Text = LanguageUtils.LocalizedString("singleItem").Replace("{0}", order.totalItems.ToString());
            }
            else
            {
                myHolder.itemsTextView.Text = LanguageUtils.LocalizedString("multiItems").Replace("{0}", order.totalItems.ToString());
            }

            myHolder.totalPriceTextView.Money = order.totalPrice;

            Context context;
            _weakContext.TryGetTarget(out context);

            var opStatus = order.GetFilterStatus();
            // Stays 0 when the status matches none of the cases below, and
            // SetBackgroundResource(0) then clears the status background.
            int indicationRes = 0;

            switch (opStatus)
            {
                case OrderFilterStatus.PendingApproval:
                    indicationRes = Resource.Drawable.adminOrderPendingAprrovalIndication;

                    break;

                case OrderFilterStatus.FailedValidation:
                    indicationRes = Resource.Drawable.adminOrderFailedVlidationIndication;
                    var temp = order.numOfFailures;
                    // The badge shows at most one digit: 4 failures show 4, and 12 failures show
                    // 9.
                    if (temp > 9)
                    {
                        temp = 9;
                    }

                    myHolder.failedValidationTextView.Text = temp.ToString() ?? "";
                    myHolder.failedValidationTextView.Visibility = ViewStates.Visible;
                    myHolder.failedValidationTextView.SetTextColor(new Color(ContextCompat.GetColor(context, Resource.Color.FailedVlidationIndication)));

                    break;

                case OrderFilterStatus.Active:
                    indicationRes = Resource.Drawable.adminOrderActiveIndication;
                    break;

                case OrderFilterStatus.UnLocked:
                    indicationRes = Resource.Drawable.adminOrderValidatedIndication;
                    // UnLocked and Locked share validatedImageView and differ only in icon and
                    // tint color. SrcAtop tints only the drawn pixels of the icon.
                    myHolder.validatedImageView.SetImageDrawable(ContextCompat.GetDrawable(myHolder.validatedImageView.Context, Resource.Drawable.approved));
                    myHolder.validatedImageView.Visibility = ViewStates.Visible;
                    myHolder.validatedImageView.SetColorFilter(new Color(ContextCompat.GetColor(myHolder.validatedImageView.Context, Resource.Color.OrderValidatedIndication)), PorterDuff.Mode.SrcAtop);
                    break;

                case OrderFilterStatus.Locked:
                    indicationRes = Resource.Drawable.adminOrderLockedIndication;
                    myHolder.validatedImageView.SetImageDrawable(ContextCompat.GetDrawable(myHolder.validatedImageView.Context, Resource.Drawable.ic_lock));
                    myHolder.validatedImageView.Visibility = ViewStates.Visible;
                    myHolder.validatedImageView.SetColorFilter(new Color(ContextCompat.GetColor(myHolder.validatedImageView.Context, Resource.Color.OrderLockedIndication)), PorterDuff.Mode.SrcAtop);
                    break;

                case OrderFilterStatus.PendingPayment:
                    indicationRes = Resource.Drawable.adminOrderPendingPaymentIndication;
                    // Pending payment reuses the failure badge view to show a dollar sign in its
                    // own color.
                    myHolder.failedValidationTextView.Text = "$";
                    myHolder.failedValidationTextView.Visibility = ViewStates.Visible;
                    myHolder.failedValidationTextView.SetTextColor(new Color(ContextCompat.GetColor(myHolder.failedValidationTextView.Context, Resource.Color.OrderPendingPaymentIndication)));
                    break;

                case OrderFilterStatus.Paid:
                    indicationRes = Resource.Drawable.adminOrderPaidIndication;
                    break;

                case OrderFilterStatus.Finished:
                    indicationRes = Resource.Drawable.adminOrderFinishedIndication;
                    break;

            }

            myHolder.statusView.SetBackgroundResource(indicationRes);
        }


        /// <summary>
        /// Inflated with attachToRoot false because RecyclerView attaches the row itself. Every
        /// holder gets the same click listener.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adminOrderCell, parent, false);
            return new AdminOrderRowViewHolder(itemView, clickListener);

        }



    }


    /// <summary>
    /// Finds the row's child views once by id, so binding does not search again. Only mainView
    /// listens for clicks.
    /// </summary>
    internal class AdminOrderRowViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        protected IClickListener clickListener;

        Android.Support.Constraints.ConstraintLayout mainView;
        public View statusView;
        public TextView failedValidationTextView;
        public ImageView validatedImageView;
        public TextView orderIdTextView;
        public ImageView shoppingCartImageView;
        public TextView itemsTextView;
        public ImageView walletImageView;
        public SmartCurrencyTextView totalPriceTextView;

        public AdminOrderRowViewHolder(View itemView, IClickListener listener) : base(itemView)
        {
            clickListener = listener;

            mainView = itemView.FindViewById<Android.Support.Constraints.ConstraintLayout>(Resource.Id.mainView);
            statusView = itemView.FindViewById<View>(Resource.Id.statusView);
            failedValidationTextView = itemView.FindViewById<TextView>(Resource.Id.failedValidationTextView);
            validatedImageView = itemView.FindViewById<ImageView>(Resource.Id.validatedImageView);
            orderIdTextView = itemView.FindViewById<TextView>(Resource.Id.orderIdTextView);
            shoppingCartImageView = itemView.FindViewById<ImageView>(Resource.Id.shoppingCartImageView);
            itemsTextView = itemView.FindViewById<TextView>(Resource.Id.itemsTextView);
            walletImageView = itemView.FindViewById<ImageView>(Resource.Id.walletImageView);
            totalPriceTextView = itemView.FindViewById<SmartCurrencyTextView>(Resource.Id.totalPriceTextView);

            mainView.SetOnClickListener(this);

        }



        /// <summary>
        /// Reports mainView, not the view passed in, together with the holder's current adapter
        /// position. Nothing happens when no listener was given.
        /// </summary>
        public void OnClick(View v)
        {
            clickListener?.onSafeClick(mainView, AdapterPosition);
        }
    }
}
