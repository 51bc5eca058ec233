/*
 * Adapter for the override-reason list: binds each ReasonType's text and selection state into a
 * row and colors the row by that state. Row height is recomputed whenever the reasons are replaced
 * and whenever the owning recycler measures. That height is applied as the minimum height of each
 * newly created row view.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;
using Shared;
using System;

namespace com.mivalin.android.core
{
    public class ValidationOverrideReasonsRecyclerViewAdapter : RecyclerView.Adapter
    {
        private IClickListener clickListener;

        /// <summary>
        /// Minimum row height in pixels, applied only when a row view is created, so rows made
        /// before a recalculation keep their older height.
        /// </summary>
        public int rowHeight;
        private bool didSetItemHeight;

        /// <summary>
        /// Last height passed to calculateCellHeight, kept so the reasons setter can recalculate;
        /// it stays 0 until the first calculation with a non-empty list.
        /// </summary>
        private double recyclerHeight;

        private List<ReasonType> _reasons;
        public List<ReasonType> reasons
        {
            get
            {
                return _reasons;
            }
            set
            {
                _reasons = value;
                calculateCellHeight(recyclerHeight);
                NotifyDataSetChanged();
            }
        }

        private bool _userSelectedReason;

        public bool userSelectedReason
        {
            get
            {
                return _userSelectedReason;
            }
            set
            {
                _userSelectedReason = value;
                NotifyDataSetChanged();
            }
        }

        public ValidationOverrideReasonsRecyclerViewAdapter(IClickListener clickListener)
        {
            this.clickListener = clickListener;
        }

        public override int ItemCount => (reasons == null) ? 0 : reasons.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var reason = reasons[position];
            var ovrHolder = holder as ValidationOverrideReasonViewHolder;
            ovrHolder.reasonTextView.Text = reason.value;
            // The holder's selection flag is reset from the model on every bind, and SetRowColors
            // reads that flag.
            ovrHolder.isSelected = reason.isSelected;
            SetRowColors(ovrHolder);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.push_reason_item, parent, false);

            itemView.SetMinimumHeight(rowHeight);

            ValidationOverrideReasonViewHolder vh = new ValidationOverrideReasonViewHolder(itemView, clickListener);
            return vh;
        }

        private void SetRowColors(ValidationOverrideReasonViewHolder holder)
        {
            int background;
            int circleBackground;
            if (holder.isSelected)
            {
                background = Resource.Drawable.validation_override_selected_background;
                circleBackground = Resource.Drawable.validation_override_reason_selected_circle;
            } 
            else
            {
                background = Resource.Drawable.validation_override_background;
                circleBackground = Resource.Drawable.validation_override_reasons_blank_circle;
            }

            holder.background.SetBackgroundResource(background);
            holder.selectionCircle.SetBackgroundResource(circleBackground);
        }

        public void calculateCellHeight(double measuredRecyclerHeight)
        {
            if (ItemCount == 0)
            {
                return;
            }

            var normalHeight = DpiToPixelConverter.Convert(Resource.Dimension.validationOverrideCellHeight);
            recyclerHeight = measuredRecyclerHeight;

            // This is the number of standard rows that fit, as a fraction, and remainder is the
            // pixels left over after the whole rows.
            double wholeNumberDivision = (double)recyclerHeight / normalHeight;
            int remainder = ((int)recyclerHeight) % normalHeight;

            if (wholeNumberDivision >= ItemCount)
            {
                // can fit all items without scrolling
                rowHeight = normalHeight;
            }
            else if (remainder >= 0 && remainder <= 10)
            {
                // When 0 to 10 px are left over, rows are stretched so that half a row shows at
                // the bottom. With height 505, standard 100 and eight items, 5.05 rows fit with 5
                // left over, so rowHeight = 505 / 4.55 = 110.
                rowHeight = (int) (recyclerHeight / (wholeNumberDivision - 0.5));
            } 
            else
            {
                rowHeight = normalHeight;
            }

            // Rows never get shorter than the standard height. Before the first measure
            // recyclerHeight is 0 and the stretch gives 0 / -0.5, which this clamp raises to the
            // standard height.
            rowHeight = rowHeight < normalHeight ? normalHeight : rowHeight;
        }
    }
}
