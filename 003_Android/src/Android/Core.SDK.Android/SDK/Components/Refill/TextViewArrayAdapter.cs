/*
 * Adapts a list of char sequences into styled TextView rows, applying the row height, text size,
 * color and gravity set on its public fields before rows are drawn. Each constructor hands the
 * items to the base ArrayAdapter and also keeps them in objects, which only measureItemsWidth
 * reads.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace com.mivalin.android.core.sdk {
    public class TextViewArrayAdapter : ArrayAdapter<ICharSequence> {

        private Context context;
        private int textViewResourceId;
        protected List<ICharSequence> objects;

        public int rowHeight;

        public float itemTextSize;
        public Color? itemTextColor;
        public GravityFlags textGravity = GravityFlags.Start;

        public TextViewArrayAdapter(Context context, int textViewResourceId, List<string> objects)
            : base(context, textViewResourceId, CharSequence.ArrayFromStringArray(objects.ToArray())) {
            this.context = context;
            this.textViewResourceId = textViewResourceId;
            // objects is a new list built from a second conversion of the strings, so it is
            // separate from the array given to the base adapter.
            this.objects = new List<ICharSequence>(CharSequence.ArrayFromStringArray(objects.ToArray()));
            this.itemTextColor = null;
        }

        public TextViewArrayAdapter(Context context, int textViewResourceId, List<ICharSequence> objects)
             : base(context, textViewResourceId, objects) {
            this.context = context;
            this.textViewResourceId = textViewResourceId;
            // objects keeps the caller's list itself, so later changes by the caller are seen by
            // measureItemsWidth.
            this.objects = objects;
            this.itemTextColor = null;
        }

        public override View GetView(int position, View convertView, ViewGroup parent) {
            if(null == convertView) {
                // Passing parent with attachToRoot false gives the row the parent's layout params
                // without adding it to the parent.
                convertView = LayoutInflater.From(this.context).Inflate(this.textViewResourceId, parent, false);
            }

            var label = convertView as TextView;

            // If the layout's root is not a TextView, the row is returned unstyled.
            if(label != null) {
                label.Gravity = textGravity;
                // Only Start and End set TextAlignment; other gravities keep whatever alignment a
                // recycled row already had.
                if (textGravity == GravityFlags.Start)
                    label.TextAlignment = TextAlignment.TextStart;
                else if (textGravity == GravityFlags.End)
                    label.TextAlignment = TextAlignment.TextEnd;
                
                // Zero or negative keeps the layout's height, but a recycled row keeps any height
                // set earlier.
                if(rowHeight > 0) {
                    var layoutParams = label.LayoutParameters;
                    layoutParams.Height = rowHeight;
                    label.LayoutParameters = layoutParams;
                }
                label.SetText(this.GetItem(position), TextView.BufferType.Spannable);
                // The size is taken in pixels, not scaled units.
                if(itemTextSize > 0)
                    label.SetTextSize(Android.Util.ComplexUnitType.Px, itemTextSize);

                if(itemTextColor != null)
                    label.SetTextColor(itemTextColor.Value);

                // The bold flag comes from the row's current typeface.
                FontsManager.Instance.overrideFont(label, label.Typeface != null && label.Typeface.Style == TypefaceStyle.Bold);
            }

            return convertView;
        }

        public float measureItemsWidth(float textSize) {
            // Width is measured over objects, not the base adapter's items, and is cut to an int
            // before being returned as a float, so 123.7 becomes 123.
            return (int)SmartTextUtils.CalculateTextViewWidth(objects.ToArray(), textSize);
        }
    }
}
