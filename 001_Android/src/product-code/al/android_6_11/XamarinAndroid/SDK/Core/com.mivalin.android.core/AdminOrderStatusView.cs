/*
 * Hosts the admin order status list in a fragment. It owns the view model, builds the adapter over
 * the view model's models once per attachment, and turns adapter row taps into a call on
 * fragmentDelegate. OrderUpdated reloads the order into the view model and redraws the list. It
 * does nothing until OnCreateView has made an adapter, and again after OnDetach.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Commands;
using com.mivalin.android.core.sdk;
using Android.Support.V7.Widget;

using Shared;

using Java.Lang;
using String = System.String;

namespace com.mivalin.android.core
{
    public class AdminOrderStatusView : Android.App.Fragment
    {
        public Shared.AdminOrderStatusViewModel ViewModel;
        public RecyclerView recycler;
        private AdminOrderStatusTabRecyclerAdapter adapter;
        public IFragmentClickDelegate fragmentDelegate;

        public AdminOrderStatusView()
        {
            ViewModel = new Shared.AdminOrderStatusViewModel();
            // The view model is created and started when the fragment object is built, before any
            // lifecycle callback.
            ViewModel.Start();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel.OnViewCreate();
        }

        public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            global::Android.Views.View view = inflater.Inflate(Resource.Layout.fragment_admin_order_status, container, false);

            Android.Support.V7.Widget.LinearLayoutManager layoutManager = new Android.Support.V7.Widget.LinearLayoutManager(Android.App.Application.Context);
            // The adapter outlives view recreation, so the click handler is added once per adapter
            // and the data is not reloaded for a new view. OnDetach clears it, so the next
            // OnCreateView builds a fresh one.
            if (adapter == null)
            {
                // Takes the list object that ViewModel.models refers to at this moment.
                adapter = new AdminOrderStatusTabRecyclerAdapter(ViewModel.models);

                SmartOrder order = this.ViewModel.GetSmartOrder();
                // Without an order, the list stays as the view model already has it.
                if (order != null)
                {
                    ViewModel.setupData(order);
                }

                adapter.productsClick += AdapterProductsClick;
            }

            recycler = view.FindViewById<RecyclerView>(Resource.Id.adminOrderRV);
            recycler.SetLayoutManager(layoutManager);
            // A new layout manager is attached each call because the inflated view is new.
            recycler.SetAdapter(adapter);

            return view;
        }

        public void OrderUpdated()
        {
            if (adapter == null)
            {
                return;
            }
            SmartOrder order = this.ViewModel.GetSmartOrder();
            ViewModel.setupData(order);
            // Notifies after reloading so the adapter redraws every row from the reloaded data.
            adapter.NotifyDataSetChanged();
        }

        void AdapterProductsClick(object sender, EventArgs e)
        {
            this.fragmentDelegate?.onClick(this);
        }

        public override void OnDetach()
        {
            base.OnDetach();
            // Clearing the adapter makes OrderUpdated return early until a new view is created.
            adapter = null;
            recycler = null;
        }
    }
}
