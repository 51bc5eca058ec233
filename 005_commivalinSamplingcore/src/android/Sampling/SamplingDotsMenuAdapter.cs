/*
 * Builds rows for the dots menu. The reset-scale entry is handled here, and every other component
 * goes to the base adapter. For reset scale the row gets a localized title and icon, tinted with
 * the enabled color or the grayed-out color depending on the menu delegate.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using LanguageUtils = Shared.LanguageUtils;

namespace com.mivalin.android.Sampling
{
    public class SamplingDotsMenuAdapter : DotsMenuAdapter
    {
        public SamplingDotsMenuAdapter(List<DotsMenuComponent> componnents, Context context) : base(componnents, context)
        {
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // position indexes componnentLists directly, so it must lie within the list's range.
            var componnent = componnentLists[position];
            string title;
            Android.Graphics.Drawables.Drawable imgDrawable;
            var rowview = GetRowLayout(parent);
            var titleTextView = rowview.FindViewById<TextView>(Resource.Id.titleTextView);
            var iconImageView = rowview.FindViewById<ImageView>(Resource.Id.iconImageView);

            switch (componnent)
            {
                case DotsMenuComponent.KSMresetScale:
                    {

                        title = LanguageUtils.LocalizedString("samplingScaleResetWeight");
                        imgDrawable = ContextCompat.GetDrawable(rowview.Context, Resource.Drawable.ic_reset_scale);
                        break;
                    }
                default:
                    return base.GetView(position, convertView, parent);
            }
            // A null menuDelegate counts as enabled. Otherwise ShouldDoAction decides, and the
            // same color tints both the title text and the icon.
            var color = new Color(ContextCompat.GetColor(rowview.Context, menuDelegate == null || menuDelegate.ShouldDoAction(componnent) ? Resource.Color.dotsMenuEnableColor : Resource.Color.GrayedOut));
            titleTextView.SetTextColor(color);
            iconImageView.SetColorFilter(color, Android.Graphics.PorterDuff.Mode.SrcAtop);
            titleTextView.Text = title;
            iconImageView.SetImageDrawable(imgDrawable);
            return rowview;
        }
    }
}
