/*
 * Turns a tap on a row of a popup quantity list into a quantity change for one scanned item, hands
 * that change to the activity, then closes the popup.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using String = Java.Lang.String;
using Android.App;
using Shared;

namespace com.mivalin.android.core
{
    public class ItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
    {
        private PopupWindow popup;
        private MainActivity activity;
        private ScannedItem selectedItem;

        public ItemClickListener(PopupWindow popup, MainActivity activity, ScannedItem selectedItem)
        {
            this.popup = popup;
            this.activity = activity;
            this.selectedItem = selectedItem;
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            if (selectedItem != null && selectedItem.quantity > 0)
            {
                // Rows are zero-based, so the tapped row stands for quantity position + 1, and the
                // offset is the difference from the current quantity; with quantity 3, tapping row
                // 4 gives 5 - 3 = +2.
                int quantityOffset = position + 1 - selectedItem.quantity;
                activity.ChangeQuantity(selectedItem, quantityOffset);
            }

            // Any exception from dismissing is logged rather than rethrown.
            try
            {
                popup.Dismiss();
            }
            catch
            {
                SmartLogger.error(GetType(), "Trying to dismiss popup on activity that finished");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only on managed disposal are the held item and popup references dropped.
            if (disposing)
            {
                this.selectedItem = null;
                this.popup = null;
            }
            base.Dispose(disposing);
        }
    }
}
