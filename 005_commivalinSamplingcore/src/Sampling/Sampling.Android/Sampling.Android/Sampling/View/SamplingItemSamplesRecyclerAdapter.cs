/*
 * Feeds a RecyclerView with one row per weight sample. Setting any of the three bindable
 * properties (sample list, edit mode, outlier flag) rebinds every row. OnBindViewHolder works out
 * the checkbox state, the outlier marker and colour, and the kilogram weight text from those flags
 * and the row's sample. Checkbox taps are reported through checkboxSelected together with that
 * row's sample.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using static Android.Support.V7.Widget.RecyclerView;
using Android.Support.Transitions;

namespace com.mivalin.android.Sampling
{
    public class SamplingItemSamplesRecyclerAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
    {
        List<Sample> _samples;
        public List<Sample> samples
        {
            get
            {
                return _samples;
            }
            set
            {
                _samples = value;
                NotifyDataSetChanged();
            }
        }

        bool _isEditMode = false;
        public bool isEditMode
        {
            get
            {
                return _isEditMode;
            }
            set
            {
                _isEditMode = value;
                NotifyDataSetChanged();
            }
        }

        bool _hasOutlier = false;
        public bool hasOutlier
        {
            get
            {
                return _hasOutlier;
            }
            set
            {
                _hasOutlier = value;
                NotifyDataSetChanged();
            }
        }

        public IClickListener clickListener { get; set; }
        public Action<Sample> checkboxSelected;
        public override int ItemCount
        {
            get
            {
                // A null list counts as zero rows, so the adapter can be attached before the
                // binding supplies samples.
                return samples?.Count ?? 0;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            SamplingItemSamplesViewHolder castedHolder = holder as SamplingItemSamplesViewHolder;
            var sample = samples[position];

            // Invisible rather than Gone keeps the checkbox's space in the layout, so the weight
            // text doesn't shift when edit mode toggles.
            if (isEditMode == true)
                castedHolder.checkBox.Visibility = ViewStates.Visible;
            else
                castedHolder.checkBox.Visibility = ViewStates.Invisible;
            castedHolder.checkBox.Clickable = isEditMode;
            // A new listener is set on every bind so that a recycled holder reports the sample it
            // now shows, not the one it was first bound to.
            castedHolder.checkBox.SetOnClickListener(new OnClickListener(() => { checkboxSelected?.Invoke(sample); }));
            // The checked state is restored from the sample on every bind because holders are
            // reused across positions.
            castedHolder.checkBox.Checked = sample.selectedForDeletion;
            // The outlier icon and colour appear only when both the adapter-wide flag and this
            // sample's own flag are set. Otherwise the icon is Gone and the normal cell colour is
            // restored.
            if (hasOutlier && sample.outlier)
            {
                castedHolder.outlierImageView.Visibility = ViewStates.Visible;
                castedHolder.sampleTextView.SetTextColor(new global::Android.Graphics.Color(global::Android.Support.V4.Content.ContextCompat.GetColor(global::Android.App.Application.Context, Resource.Color.samplingOutlierColor)));
            }
            else
            {
                castedHolder.outlierImageView.Visibility = ViewStates.Gone;
                castedHolder.sampleTextView.SetTextColor(new global::Android.Graphics.Color(global::Android.Support.V4.Content.ContextCompat.GetColor(global::Android.App.Application.Context, Resource.Color.samplingItemCellTextColor)));
            }
            // The weight is always shown in kilograms: both the format string and the displayed
            // number come from UnitOfMeasureUtils for that unit.
            castedHolder.sampleTextView.Text = string.Format(UnitOfMeasureUtils.GetFormattableWeightWithUomString(UnitOfMeasure.Kilogram), UnitOfMeasureUtils.GetDisplayableWeight(sample.weight, UnitOfMeasure.Kilogram));
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView adds the row itself.
            var item = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.sampling_item_samples_cell, parent, false);
            return new SamplingItemSamplesViewHolder(item, clickListener);
        }
    }
}
