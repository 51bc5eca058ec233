/*
 * Builds the rows of an admin dots menu. Each DotsMenuComponent in the list becomes an inflated
 * row with a title key and an icon picked by a switch. The row's colour shows whether the optional
 * menuDelegate allows that action. A tap arrives at OnItemClick, passes through the clickListener
 * created in the constructor, and returns to onRowClick. onRowClick raises RowClicked only for
 * allowed components. A null menuDelegate counts as allowing every component. setComponents swaps
 * the list and refreshes the rows.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

using com.mivalin.android.core.sdk.tools;
using Shared;

namespace com.mivalin.android.core.sdk
{
    // DotsMenuAdapter implemented the IOnItemClickListener REF: https://docs.microsoft.com/en-us/xamarin/android/platform/binding-java-library/interfaces-and-listeners#implementing-a-listener-interface

    public class DotsMenuAdapter : BaseAdapter, AdapterView.IOnItemClickListener
    {

        /// <summary>
        /// Every position used in Count, GetItem, GetView and onRowClick indexes this list, so
        /// positions always refer to the list currently held.
        /// </summary>
        protected List<DotsMenuComponent> componnentLists;
        private LayoutInflater mInflater;
        private IClickListener clickListener;

        /// <summary>
        /// Raised with the tapped component. It is invoked null-conditionally, so having no
        /// subscriber is fine.
        /// </summary>
        public EventHandler<DotsMenuComponent> RowClicked { get; set; }
        /// <summary>
        /// Optional. When it is null, every row is styled as enabled and every tap raises
        /// RowClicked.
        /// </summary>
        public IDotsMenuDelegate menuDelegate { get; set; }

        public DotsMenuAdapter(List<DotsMenuComponent> componnents, Context context) {
            componnentLists = componnents;
            // "layout_inflater" is the system service name that returns the LayoutInflater used by
            // GetRowLayout.
            mInflater = (LayoutInflater)(context.GetSystemService("layout_inflater"));
            // The listener is handed onRowClick as its callback, and OnItemClick reaches
            // onRowClick only through this listener.
            clickListener = new RecyclerClickListener(onRowClick);
            
        }

        public void setComponents(List<DotsMenuComponent> components)
        {
            componnentLists = components;
            // Without this call the list view keeps its old Count and rows.
            NotifyDataSetChanged(); // called to update the list content
        }

        public override int Count
        {
            get
            {
                return componnentLists.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            DotsMenuComponent component = componnentLists[position];
            // GetItem must return a Java.Lang.Object, so the enum value is carried in the
            // wrapper's Obj.
            return new JavaObjectWrapper<DotsMenuComponent> { Obj = component };
        }

        public override long GetItemId(int position)
        {
            // A row's id equals its position, so the third row has id 2.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            DotsMenuComponent component = componnentLists[position];
            Drawable icon;

            //load in correct title and drawable

            string title;
            // GetRowLayout is virtual, so a subclass can supply another row layout. That layout
            // still needs titleTextView and iconImageView ids for the lookups below.
            View view = GetRowLayout(parent);
            SmartTextView titleTextView = view.FindViewById<SmartTextView>(Resource.Id.titleTextView);
            ImageView iconView = view.FindViewById<ImageView>(Resource.Id.iconImageView);

            // The title values are key strings such as "rescan" that end up in titleTextView.Key.
            // EditOrder and EditList share one icon. Any other component gets an empty key and no
            // icon.
            switch (component)
            {
                case DotsMenuComponent.Rescan:
                    title = "rescan";
                    icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Application.Context, Resource.Drawable.barcode_scan_black);
                    break;
                case DotsMenuComponent.Unlock:
                    title = "unlock";
                    icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Application.Context, Resource.Drawable.ic_unlock);
                    break;
                case DotsMenuComponent.Override:
                    title = "override";
                    icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Application.Context, Resource.Drawable.push);
                    break;
                case DotsMenuComponent.RePostOrder:
                    title = "post";
                    icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Application.Context, Resource.Drawable.ic_post);
                    break;
                case DotsMenuComponent.SwapDevice:
                    title = "swapDevice";
                    icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Application.Context, Resource.Drawable.SwapDeviceIcon);
                    break;
                case DotsMenuComponent.EditOrder:
                    title = "editOrder";
                    icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Application.Context, Resource.Drawable.EditOrderIcon);
                    break;
                case DotsMenuComponent.EditList:
                    title = "dotsMenuEditList";
                    icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Application.Context, Resource.Drawable.EditOrderIcon);
                    break;
                default:
                    title = "";
                    icon = null;
                    break;
            }


            // This is the same test onRowClick uses, so rows styled as enabled are exactly the
            // rows whose taps raise RowClicked.
            if (menuDelegate == null || menuDelegate.ShouldDoAction(component))
            {
                //Style the menu as available
                var enabledColor = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.dotsMenuEnableColor));
                titleTextView.SetTextColor(enabledColor);
                // SrcAtop paints the colour only where the icon has pixels, which keeps the icon's
                // shape.
                iconView.SetColorFilter(enabledColor, PorterDuff.Mode.SrcAtop);
            }
            else
            {
                //Style the menu as unavailable
                var disabledColor = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.GrayedOut));
                titleTextView.SetTextColor(disabledColor);
                iconView.SetColorFilter(disabledColor, PorterDuff.Mode.SrcAtop);
            }

            titleTextView.Key = title;
            iconView.SetImageDrawable(icon);

            return view;
        }

        protected virtual View GetRowLayout(ViewGroup parent)
        {
            // With attachToRoot false, the parent only supplies layout parameters, and the list
            // view adds the returned row itself.
            return mInflater.Inflate(Resource.Layout.adminDotsMenuCell, parent, false);
        }

        //Actions

        private void onRowClick(View view, int position)
        {
            // After setComponents, the same position maps to the entry in the new list.
            DotsMenuComponent component = componnentLists[position];

            // Rows styled as unavailable still receive taps; they are dropped here without raising
            // RowClicked.
            if (menuDelegate == null || menuDelegate.ShouldDoAction(component)) RowClicked?.Invoke(this, component);
        }

        // OnItemClick implementation

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // The view and position go through clickListener, whose callback is onRowClick.
            clickListener.onSafeClick( view, position);
        }
    }
}
