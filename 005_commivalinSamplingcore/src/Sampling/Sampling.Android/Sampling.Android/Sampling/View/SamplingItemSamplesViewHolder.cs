/*
 * Holds one sample row's check box, label and outlier icon, found once at construction, styles the
 * label font and icon tint, and passes clicks on to a shared listener with the row's position.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Android.Support.V7.Widget;
using Android.Graphics.Drawables;
using Exception = System.Exception;
using Android.Graphics;

namespace com.mivalin.android.Sampling
{
    public class SamplingItemSamplesViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        IClickListener clickListener;
        public CheckBox checkBox { get; private set; }
        public TextView sampleTextView { get; private set; }
        public ImageView outlierImageView { get; private set; }

        public SamplingItemSamplesViewHolder(View itemView, IClickListener clickListener) : base(itemView)
        {
            checkBox = itemView.FindViewById<CheckBox>(Resource.Id.checkBox);
            sampleTextView = itemView.FindViewById<TextView>(Resource.Id.sampleTextView);
            outlierImageView = itemView.FindViewById<ImageView>(Resource.Id.outlierImageView);
            this.clickListener = clickListener;
            FontsManager.Instance.overrideFont(sampleTextView);
            // The color resource is resolved with the application context into a packed ARGB int.
            int outlierColorValue = Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.samplingOutlierColor);
            Color outlierColor = new Color(outlierColorValue);
            // SrcAtop paints the color only over the icon's visible pixels, so its shape stays
            // while its tint changes.
            outlierImageView.SetColorFilter(outlierColor, PorterDuff.Mode.SrcAtop);
        }

        public void OnClick(View v)
        {
            // AdapterPosition is read at click time, so it follows the row after items move; a
            // null listener ignores the click.
            clickListener?.onSafeClick(v, base.AdapterPosition);
        }
    }
}
