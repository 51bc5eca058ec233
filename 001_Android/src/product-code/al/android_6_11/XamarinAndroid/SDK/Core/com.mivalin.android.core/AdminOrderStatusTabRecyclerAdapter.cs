/*
 * Feeds a list of admin order models to a RecyclerView, turning each model's type into one of
 * three cell layouts and binding it with the matching holder. GetItemViewType and OnBindViewHolder
 * test the same model types in the same order, and OnCreateViewHolder builds the holder for each
 * type code. The casts in OnBindViewHolder therefore line up only while these three stay in step.
 * Row taps go through a RecyclerClickListener to onRowClick, which raises productsClick.
 */
namespace com.mivalin.android.core
{
    using System;
    using System.Collections.Generic;

    using Android.Content;
    using Android.Content.Res;
    using Android.Graphics;
    using Android.OS;
    using Android.Runtime;
    using Android.Text;
    using Android.Views;
    using Android.Widget;
    using Android.Support.Constraints;
    using Android.Support.V4.Content;
    using Android.Support.V7.Widget;

    using Shared;

    using Button = Android.Widget.Button;
    using Scene = Android.Transitions.Scene;
    using com.mivalin.android.core.sdk;

    public class AdminOrderStatusTabRecyclerAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
    {
        IClickListener clickListener;

        public event EventHandler productsClick;

        /// <summary>
        /// The constructor stores the caller's list itself rather than a copy, so changes made to
        /// that list show up after a notify call.
        /// </summary>
        List<AdminOrderBaseModel> models = new List<AdminOrderBaseModel>();

        public AdminOrderStatusTabRecyclerAdapter(List<AdminOrderBaseModel> models)
        {
            this.models = models;

            // This listener is handed only to the title cell's holder below; the status and
            // recommendation holders are built without it.
            this.clickListener = new RecyclerClickListener((view, position) => this.onRowClick(view, position), null);
        }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            AdminCellTypes type = ((AdminCellTypes)viewType);
            switch (type)
            {
                case AdminCellTypes.TITLE:
                    var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.admin_order_tab_info_cell, parent, false);
                    return new AdminOrderInfoViewHolder(view, this.clickListener);

                case AdminCellTypes.STATUS:
                    var view1 = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.admin_order_tab_status_cell, parent, false);
                    return new AdminOrderStatusCellViewHolder(view1);

                case AdminCellTypes.RECOMMENDATION:
                    var view2 = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.admin_order_tab_recommended_items_cell, parent, false);
                    return new AdminOrderRecommendedItemsViewHolder(view2);
            }
            return null;
        }

        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            var model = models[position];

            // Each branch relies on the holder that was built for that model's type code. A model
            // matching none of the three types is left unbound.
            if (model is AdminOrderTitleModel)
                (holder as AdminOrderInfoViewHolder).setTitleDetails((models[position] as AdminOrderTitleModel));

            else if (model is AdminOrderStatusModel)
                (holder as AdminOrderStatusCellViewHolder).setStatusDetails(models[position] as AdminOrderStatusModel);

            else if (model is AdminOrderStatusTabRecommndedItemsModel)
                (holder as AdminOrderRecommendedItemsViewHolder).setStatusDetails(models[position] as AdminOrderStatusTabRecommndedItemsModel);
        }

        public override int GetItemViewType(int position)
        {
            var model = models[position];

            if (model is AdminOrderTitleModel)
                return (int)AdminCellTypes.TITLE;

            if (model is AdminOrderStatusModel)
                return (int)AdminCellTypes.STATUS;

            if (model is AdminOrderStatusTabRecommndedItemsModel)
                return (int)AdminCellTypes.RECOMMENDATION;

            return 10;
        }

        public override int ItemCount
        {
            get
            {
                // Returns 0 when the list is null, since the constructor stores whatever list it
                // is given.
                return models != null ? models.Count : 0;
            }
        }

        private void onRowClick(View view, int position)
        {
            // The tapped view and position are ignored. Subscribers get the adapter as sender and
            // null event arguments.
            this.productsClick?.Invoke(this, null);
        }
    }
}
