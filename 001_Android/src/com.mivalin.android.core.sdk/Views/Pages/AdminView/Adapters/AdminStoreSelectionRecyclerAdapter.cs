/*
 * Shows a list of StoreActivity items as rows with the store name plus either a red
 * ordering-inactive notice or an in-process order count whose number is drawn in blue. One click
 * listener, created in the constructor, is handed to every view holder built in OnCreateViewHolder
 * and passes the tapped position to the constructor's callback. That listener is disposed together
 * with the adapter.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Java.Lang;
using Shared;

namespace com.mivalin.android.core
{
    public class AdminStoreSelectionRecyclerAdapter : RecyclerView.Adapter
    {
        IClickListener clickListener;


        private List<StoreActivity> _storeActivities;
        public List<StoreActivity> StoreActivities
        {
            get
            {
                return _storeActivities;
            }
            set
            {
                _storeActivities = value;
                // Assigning a new list redraws every row; changing the existing list in place
                // sends no notification.
                NotifyDataSetChanged();
               
            }
        }

        public AdminStoreSelectionRecyclerAdapter(Context context, Action<int> onItemSelected)
        {
            
            clickListener = new RecyclerClickListener((view, position) =>
            {
                
                onItemSelected?.Invoke(position);
               
            });

        }

        public override int ItemCount
        {
            get
            {
                // A null list yields zero rows, so binding never runs before a list is assigned.
                return StoreActivities?.Count ?? 0;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Holders always come from OnCreateViewHolder, so the cast yields the row's view
            // holder type.
            AdminStoreSelectionViewHolder myHolder = holder as AdminStoreSelectionViewHolder;

            var storeActivity = StoreActivities[position];
            myHolder.storeNameTextView.Text = storeActivity.store.name;
            if (storeActivity.store.isOrderingInactive)
            {
                var orderingInactiveText = LanguageUtils.LocalizedString("orderingInactive");
                ISpannable wordtoSpan = new SpannableString(orderingInactiveText);
                Color normalLocalizationColor1 = new Color(239, 83, 80);
                wordtoSpan.SetSpan(new ForegroundColorSpan(Android.Graphics.Color.Red), 0, orderingInactiveText.Length, SpanTypes.ExclusiveExclusive);
                myHolder.activeOrdersTextView.SetText(wordtoSpan, TextView.BufferType.Spannable);
              
                // Returning here keeps the order count from overwriting the inactive notice in the
                // same text view.
                return;
            }
                var orderCounter = storeActivity.orderCounter.inProcess;
                var fullTextLocalized = orderCounter.ToString() + " " + LanguageUtils.LocalizedString("activeOrdersNumber");

            ISpannable wordtoSpan2 = new SpannableString(fullTextLocalized);
            Color normalLocalizationColor2 = new Color(30, 175, 237);
            // Only the digits are colored: with inProcess 12 the text starts "12 ", and the span
            // covers characters 0 to 2.
            wordtoSpan2.SetSpan(new ForegroundColorSpan(normalLocalizationColor2), 0, orderCounter.ToString().Length, SpanTypes.ExclusiveExclusive);
            myHolder.activeOrdersTextView.SetText(wordtoSpan2, TextView.BufferType.Spannable);
            
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The listener is released only on an explicit dispose, and only when it implements
            // IDisposable.
            if (disposing)
                (clickListener as IDisposable)?.Dispose();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.admin_store_selection_row, parent, false);
            return new AdminStoreSelectionViewHolder(itemView, clickListener);

        }



    }
}
