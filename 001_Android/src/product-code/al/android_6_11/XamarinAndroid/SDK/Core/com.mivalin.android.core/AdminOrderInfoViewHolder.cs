/*
 * Binds one admin order summary row in a RecyclerView. The constructor looks up the child views
 * once, applies bold or regular fonts through FontsManager, and makes the holder its own click
 * listener for the item-count area. setTitleDetails then fills in the total price, a localized
 * item count with the number in bold, and the order score. When the app configuration allows it,
 * setTitleDetails also fills the customer trust block, and handleTrustLabel picks that block's
 * pill colors for each TrustLabel. Clicks are passed to the injected IClickListener together with
 * the row's adapter position.
 */
namespace com.mivalin.android.core
{
    using System;
    using Android.Content;
    using Android.Content.Res;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Runtime;
    using Android.Text;
    using Android.Views;
    using Android.Widget;
    using Android.Support.Constraints;
    using Android.Support.V4.Content;
    using Android.Support.V7.Widget;
    using Java.Lang;

    using Shared;

    using String = System.String;
    using Exception = Java.Lang.Exception;
    using Button = Android.Widget.Button;
    using Scene = Android.Transitions.Scene;
    using Android.Net;
    using com.mivalin.android.core.sdk;
    using System.Collections.Generic;

    public class AdminOrderInfoViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, Android.Views.View.IOnClickListener
    {
        private SmartCurrencyTextView totalPriceTV;
        private TextView adminTitleItemCountTV;
        private TextView orderScoreValueTextView;
        private SmartTextView orderScoreTitleTextView;
        private TextView customerTrustLevelValueTextView;
        private TextView customerTrustLevelTextView;
        private ViewGroup itemCountLayout;
        private ViewGroup costomerTrustLevelLayout;

        private IClickListener clickListener;

        /// <summary>
        /// The lookups must come before overrideFonts, because the font lists read these fields;
        /// moving the call earlier would hand null entries to FontsManager.
        /// </summary>
        public AdminOrderInfoViewHolder(Android.Views.View itemView, IClickListener clickListener) : base(itemView)
        {
            totalPriceTV = itemView.FindViewById<SmartCurrencyTextView>(Resource.Id.adminOrderTotalPriceTV);
            adminTitleItemCountTV = itemView.FindViewById<TextView>(Resource.Id.adminTitleItemCountTV);
            orderScoreValueTextView = itemView.FindViewById<TextView>(Resource.Id.orderScoreValueTextView);
            orderScoreTitleTextView = itemView.FindViewById<SmartTextView>(Resource.Id.orderScoreTitleTextView);
            customerTrustLevelValueTextView = itemView.FindViewById<TextView>(Resource.Id.customerTrustLevelValueTextView);
            customerTrustLevelTextView = itemView.FindViewById<TextView>(Resource.Id.customerTrustLevelTextView);
            itemCountLayout = itemView.FindViewById<ViewGroup>(Resource.Id.itemCountLayout);
            costomerTrustLevelLayout = itemView.FindViewById<ViewGroup>(Resource.Id.costomerTrustLevelLayout);

            overrideFonts(itemView);

            this.clickListener = clickListener;
            // Only the item-count layout gets the listener, so taps elsewhere in the row are not
            // forwarded to clickListener.
            itemCountLayout.SetOnClickListener(this);
        }

        /// <summary>
        /// label1 is the same view as orderScoreTitleTextView, looked up again as a plain TextView;
        /// label2 is found only here and is not kept in a field.
        /// </summary>
        private void overrideFonts(Android.Views.View itemView)
        {
            var label1 = itemView.FindViewById<TextView>(Resource.Id.orderScoreTitleTextView);
            var label2 = itemView.FindViewById<TextView>(Resource.Id.customerTrustLevelTitleTextView);
            List<Android.Views.View> boldFonts = new List<Android.Views.View>() { 
                totalPriceTV,
                customerTrustLevelValueTextView,
            };
            List<Android.Views.View> notBoldFonts = new List<Android.Views.View>() { 
                adminTitleItemCountTV,
                orderScoreValueTextView,
                label1,
                label2,
            };
            FontsManager.Instance.overrideFonts(boldFonts, true);
            FontsManager.Instance.overrideFonts(notBoldFonts, false);
        }

        /// <summary>
        /// The configuration is read again on every bind, so a change to the trust-level flag shows
        /// up the next time a row is bound.
        /// </summary>
        internal void setTitleDetails(AdminOrderTitleModel model)
        {
            totalPriceTV.Money = model.totalItemPrice;

            string titleItemCount;
            // Picks the localization key by count, for example 1 gives "singleItem", while 0 or 3
            // give "multiItems".
            if (model.totalItemNumber == 1)
                titleItemCount = "singleItem";
            else titleItemCount = "multiItems";

            // Only the literal "{0}" in the localized template is replaced, for example 3 becomes
            // "<b>3</b>", which Html.FromHtml then renders in bold.
            string itemsNumber = LanguageUtils.LocalizedString(titleItemCount).Replace(
                "{0}",
                "<b>" + model.totalItemNumber.ToString() + "</b>");
            adminTitleItemCountTV.TextFormatted = Html.FromHtml(itemsNumber);

            orderScoreTitleTextView.Key = model.orderScore.orderScoreTitleKey;
            // The score is nullable, and a missing score is shown as "--" instead of an empty
            // string.
            orderScoreValueTextView.Text = model.orderScore.score.HasValue ? model.orderScore.score.ToString() : "--";

            SmartAppConfiguration appConfiguration = SmartResolver.GetInstance<IApplicationLifecycleManager>().GetAppConfiguration();
            if (appConfiguration.adminConfiguration.showCustomerTrustLevelInAdminScreens)
            {
                // A NEW_USER label shows "--" in place of the numeric trust level.
                customerTrustLevelValueTextView.Text = model.getTrustLabelEnum() == TrustLabel.NEW_USER ? "--" : model.customerTrustLevel.ToString();
                this.costomerTrustLevelLayout.Visibility = ViewStates.Visible;
                this.customerTrustLevelTextView.Text = model.getTrustLabel();
                // The pill text comes from getTrustLabel(), while its colors are chosen from the
                // raw model.trustLabel value.
                handleTrustLabel(model.trustLabel);
            }
            else
            {
                // Gone rather than Invisible, so the hidden trust block takes up no space in the
                // row.
                this.costomerTrustLevelLayout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// AdapterPosition is read when the click happens, so the listener gets the row's current
        /// position, not the one it had when bound.
        /// </summary>
        public void OnClick(View v)
        {
            this.clickListener.onSafeClick(v, AdapterPosition);
        }

        /// <summary>
        /// A null label hides the pill; otherwise each case chooses a matching pair of background
        /// and text color resource ids.
        /// </summary>
        private void handleTrustLabel(TrustLabel? trustLabel)
        {
            if (trustLabel == null)
            {
                customerTrustLevelTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                int background = 0;
                int textColor = 0;

                switch (trustLabel)
                {
                case TrustLabel.EXCELLENT:
                    background = Resource.Color.adminStatusTrustLabelBg_excellent;
                    textColor = Resource.Color.adminStatusTrustLabelText_excellent;
                    break;
                case TrustLabel.GOOD:
                     background = Resource.Color.adminStatusTrustLabelBg_good;
                     textColor = Resource.Color.adminStatusTrustLabelText_good;
                    break;
                case TrustLabel.AVERAGE:
                    background = Resource.Color.adminStatusTrustLabelBg_average;
                    textColor = Resource.Color.adminStatusTrustLabelText_average;
                    break;
                case TrustLabel.POOR:
                     background = Resource.Color.adminStatusTrustLabelBg_poor;
                     textColor = Resource.Color.adminStatusTrustLabelText_poor;
                    break;
                case TrustLabel.NEW_USER:
                     background = Resource.Color.adminStatusTrustLabelBg_newuser;
                     textColor = Resource.Color.adminStatusTrustLabelText_newuser;
                    break;
                case TrustLabel.TRACKED:
                     background = Resource.Color.adminStatusTrustLabelBg_tracked;
                     textColor = Resource.Color.adminStatusTrustLabelText_tracked;
                    break;
                }

                // Mutate gives this view its own drawable state, so recoloring it does not change
                // other views that load the same drawable resource.
                Drawable drawable = ContextCompat.GetDrawable(Android.App.Application.Context, Resource.Drawable.itemNotReliableBackground).Mutate();
                var gradientDrawable = (drawable as GradientDrawable);
                gradientDrawable.SetColor(ContextCompat.GetColor(Android.App.Application.Context, background));
                customerTrustLevelTextView.SetBackgroundDrawable(gradientDrawable);
                // ContextCompat.GetColor returns a packed ARGB int, which is wrapped in a Color
                // for SetTextColor.
                customerTrustLevelTextView.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Android.App.Application.Context, textColor)));
            }
        }
    }
}
