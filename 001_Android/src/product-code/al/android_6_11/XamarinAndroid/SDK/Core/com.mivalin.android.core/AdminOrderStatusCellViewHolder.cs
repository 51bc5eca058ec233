/*
 * Shows one order-status cell: a title, an optional subtitle, an icon and a background, chosen
 * from the order's filter status and the concrete type of the status model. setStatusDetails first
 * reduces the model type to an overall status (unreliable samples, scale error, or failed). It
 * passes that with the filter status to getStatusCellUI, which loads the matching drawables,
 * border colour and localized text into a StatusUI. It then adjusts that text and fills the
 * subtitle by model type before applying everything to the views. The constructor caches the four
 * views and sets their fonts, so it must run before any binding.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.Constraints;
using Android.Graphics;
using Android.Graphics.Drawables;


using Shared;
using com.mivalin.android.core.sdk;
using System.Collections.Generic;

namespace com.mivalin.android.core
{
    public class AdminOrderStatusCellViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
    {
        internal TextView titleTV;
        internal SmartTextView subTitleTV;
        internal ConstraintLayout backgorund;
        internal ImageView iconIv;

        public AdminOrderStatusCellViewHolder(View itemView) : base(itemView)
        {
            titleTV = itemView.FindViewById<TextView>(Resource.Id.adminOrderTV);
            subTitleTV = itemView.FindViewById<SmartTextView>(Resource.Id.adminOrderBottomTV);
            iconIv = itemView.FindViewById<ImageView>(Resource.Id.adminOrderCellIcon);
            backgorund = itemView.FindViewById<ConstraintLayout>(Resource.Id.admin_order_status_background);

            overrideFonts();
        }

        private void overrideFonts()
        {
            List<Android.Views.View> notBoldFonts = new List<Android.Views.View>() {
                titleTV,
                subTitleTV,
            };
            // Both views get the flag false here, but setStatusDetails passes true for the title
            // on every bind. So only the subtitle keeps this setting, while the title's font is
            // replaced each time a cell is bound.
            FontsManager.Instance.overrideFonts(notBoldFonts, false);
        }

        internal void setStatusDetails(AdminOrderStatusModel cellData)
        {
            /*
            * Order Status Indications
            */
            OrderOverallStatus overallOrderStatus;
			// Any model that is neither of the two special types counts as FAILED. Only the
			// validationFailed case in getStatusCellUI reads this value, to choose the unreliable
			// look.
			if (cellData is AdminOrderStatusUnreliableSamplesModel)
				overallOrderStatus = OrderOverallStatus.UNRELIABLE;
			else if (cellData is AdminOrderStatusFailedWithScaleErrorModel)
				overallOrderStatus = OrderOverallStatus.SCALE_ERROR;
			else
				overallOrderStatus = OrderOverallStatus.FAILED;
            // A new StatusUI comes back on every call, so overwriting its text below affects only
            // this binding.
            StatusUI statusUI = getStatusCellUI(cellData.status, overallOrderStatus);

            // Set overUnder text
            if (cellData is AdminOrderStatusFailedModel)
            {
                // The type checks run in this order and the first match wins. Each branch sets the
                // subtitle visibility itself because a recycled holder may still show the subtitle
                // from the row it bound before.
                var model = cellData as AdminOrderStatusFailedModel;

                // + or -
                if (model.overUnder != 0)
                {
                    subTitleTV.Visibility = ViewStates.Visible;
                    subTitleTV.SetTextColor(statusUI.textColor);
                    // The sign of overUnder picks the message: positive uses the overweight key,
                    // negative the underweight key. For example, -0.3 selects
                    // transactionValidationUnderweight.
                    string key = model.overUnder > 0 ? "transactionValidationOverweight" : "transactionValidationUnderweight";
                    string unitOfMeasureString = UnitOfMeasureUtils.GetFormattableWeightWithUomString(UnitOfMeasure.KILO);
                    string weightWithUnitOfMeasure = UnitOfMeasureUtils.GetDisplayableWeight(model.overUnder, UnitOfMeasure.KILO);
                    // The weight is always given in kilos. The displayable weight goes into the
                    // kilo unit pattern first, and that result goes into the localized
                    // over/underweight message second.
                    string formattedWeightWithUnitOfMeasure = string.Format(unitOfMeasureString, weightWithUnitOfMeasure);
                    subTitleTV.Text = string.Format(LanguageUtils.LocalizedString(key), formattedWeightWithUnitOfMeasure);
                }
                else
                {
                    // A zero difference hides the subtitle.
                    subTitleTV.Visibility = ViewStates.Gone;
                }

                // Replaces the status text with the attempt count followed by the localized word.
                // With failedAttemptNum 2, the title reads "2 " followed by the
                // transactionValidationFailed string.
                statusUI.text = $"{model.failedAttemptNum} {LanguageUtils.LocalizedString("transactionValidationFailed")}";
            }
            else if (cellData is AdminOrderStatusUnreliableSamplesModel)
            {
                subTitleTV.Visibility = ViewStates.Visible;
                subTitleTV.SetTextColor(statusUI.textColor);
                // Assigns a key rather than literal text, unlike the other subtitle branches.
                subTitleTV.Key = "adminStatusUnreliableSubTitle";
            }
            else if (cellData is AdminOrderStatusFailedWithScaleErrorModel)
            {
                var model = cellData as AdminOrderStatusFailedWithScaleErrorModel;
                // Same attempt-count title as the failed branch; the subtitle shows the model's
                // own scale-error text.
                statusUI.text = $"{model.failedAttemptNum} {LanguageUtils.LocalizedString("transactionValidationFailed")}";
                subTitleTV.Visibility = ViewStates.Visible;
                subTitleTV.SetTextColor(statusUI.textColor);
                subTitleTV.Text = model.getScaleErrorText();
            }
            else
            {
                // Any other model gets no subtitle.
                subTitleTV.Visibility = ViewStates.Gone;
            }
    
            // Whichever branch ran, the title text, its colour, its font, the icon and the
            // background are all taken from statusUI, so every bind resets them on a recycled
            // holder.
            titleTV.Text = statusUI.text;
            titleTV.SetTextColor(statusUI.textColor);
            FontsManager.Instance.overrideFont(titleTV, true);
            iconIv.SetImageDrawable(statusUI.icon);
            backgorund.Background = statusUI.background;
        }

        /// <summary>
        /// Maps a filter status to its background drawable, border colour (also used as the text
        /// colour), localized title and icon. Statuses not listed return a StatusUI whose fields
        /// are all left unset.
        /// </summary>
        private StatusUI getStatusCellUI(OrderFilterStatus modelStatus, OrderOverallStatus overallStatus)
        {
            var context = Android.App.Application.Context;

            Drawable background;
            int borderColor;
            string text;
            Drawable icon;
            StatusUI UI = new StatusUI();
            switch (modelStatus)
            {
                case OrderFilterStatus.paid:
                    background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_paid_background);
                    borderColor = ContextCompat.GetColor(context, Resource.Color.OrderPaidIndicationBorder);
                    text = LanguageUtils.LocalizedString("transactionPaid");
                    icon = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cell_paid_icon);
                    break;
                case OrderFilterStatus.pendingApproval:
                    background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_pending_background);
                    borderColor = ContextCompat.GetColor(context, Resource.Color.PendingAprrovalIndicationBorder);
                    text = LanguageUtils.LocalizedString("transactionPendingApproval");
                    icon = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cell_pending_approval_icon);
                    break;
                case OrderFilterStatus.validated:
                    background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_validated_background);
                    borderColor = ContextCompat.GetColor(context, Resource.Color.OrderValidatedIndicationBorder);
                    text = LanguageUtils.LocalizedString("transactionValidated");
                    icon = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cell_validated_icon);
                    break;
                case OrderFilterStatus.locked:
                    background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_locked_background);
                    borderColor = ContextCompat.GetColor(context, Resource.Color.OrderLockedIndicationBorder);
                    text = LanguageUtils.LocalizedString("transactionLocked");
                    icon = ContextCompat.GetDrawable(context, Resource.Drawable.ic_lock);
                    break;
                case OrderFilterStatus.pendingPayment:
                    background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_pending_payment_background);
                    borderColor = ContextCompat.GetColor(context, Resource.Color.OrderPendingPaymentIndicationBorder);
                    text = LanguageUtils.LocalizedString("transactionPendingPayment");
                    icon = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cell_pending_payment_icon);
                    break;
                case OrderFilterStatus.cancelled:
                    background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cancelled_background);
                    borderColor = ContextCompat.GetColor(context, Resource.Color.OrderFinishedIndicationBorder);
                    text = LanguageUtils.LocalizedString("transactionCancelled");
                    icon = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cell_cancelled_icon);
                    break;
                case OrderFilterStatus.inprogress:
                    background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_active_background);
                    borderColor = ContextCompat.GetColor(context, Resource.Color.OrderActiveIndicationBorder);
                    text = LanguageUtils.LocalizedString("transactionInProgress");
                    icon = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cell_in_progress_icon);
                    break;
                case OrderFilterStatus.validationFailed:
                    // Only validationFailed depends on overallStatus. UNRELIABLE gets its own
                    // title and the warning icon, while the other overall statuses share the
                    // failed icon and an empty text. setStatusDetails replaces that text when the
                    // model is a failed or scale-error model.
                    if (overallStatus == OrderOverallStatus.UNRELIABLE)
                    {
                        background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_failed_background);
                        borderColor = ContextCompat.GetColor(context, Resource.Color.FailedVlidationIndicationBorder);
                        text = LanguageUtils.LocalizedString("adminStatusUnreliableTitle");
                        icon = ContextCompat.GetDrawable(context, Resource.Drawable.warningIcon);
                    }
                    else
                    {
                        background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_failed_background);
                        borderColor = ContextCompat.GetColor(context, Resource.Color.FailedVlidationIndicationBorder);
                        text = "";
                        icon = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cell_failed_validation_icon);
                    }
                    break;
                default:
                    return UI;
            }

            // The colour int from ContextCompat becomes an Android Color so it can serve as the
            // text colour of both the title and the subtitle.
            Color color = new Color(borderColor);
            return new StatusUI(background, color, icon, text);
        }

        /// <summary>
        /// Carries one cell's look. The parameterless constructor leaves every field at its
        /// default, which is what unlisted statuses receive.
        /// </summary>
        private class StatusUI
        {
            public string text;
            public Color textColor;
            public Drawable background;
            public Drawable icon;

            public StatusUI() { }

            public StatusUI(Drawable background, Color textColor, Drawable icon, string text)
            {
                this.text = text;
                this.textColor = textColor;
                this.background = background;
                this.icon = icon;
            }
        };
    }
}
