/*
 * Adapts a list of MultipleCartsRow values to a RecyclerView, inflating
 * multiple_carts_instruction_row for every row. Assigning the Carts property replaces the whole
 * list and calls NotifyDataSetChanged so the view redraws. Binding hands each row and its position
 * to the holder's populateViews. The nested holder extends MultipleCartsRowHolder, and its
 * setExtraUI override hides the remove button and the cart id container.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Shared;
using Android.Support.V4.Content;
using Shared.MivaLin.Model;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace com.mivalin.android.core
{
    public class MultipleCartsValidationRecyclerAdapter : RecyclerView.Adapter, IMultipleCartsListSource
    {
        private List<MultipleCartsRow> _carts = new List<MultipleCartsRow>();

        public MultipleCartsValidationRecyclerAdapter() : base() {

        }

        public List<MultipleCartsRow> Carts {
            get { return _carts; }
            // Assigning null is accepted here; ItemCount then reports 0.
            set { _carts = value; NotifyDataSetChanged();}
        }

        public override int ItemCount {
            get { return Carts?.Count ?? 0; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The cast holds because OnCreateViewHolder only creates
            // MultipleCartValidationRowHolder, a subclass of MultipleCartsRowHolder.
            var castedHolder = holder as MultipleCartsRowHolder;
            var row = Carts[position];
            castedHolder.populateViews(row, position);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View v = LayoutInflater.From(parent.Context)
                                    .Inflate(Resource.Layout.multiple_carts_instruction_row, parent, false);

            return new MultipleCartValidationRowHolder(v);
        }

        private class MultipleCartValidationRowHolder: MultipleCartsRowHolder
        {
            public MultipleCartValidationRowHolder(View itemView) : base(itemView)
            {

            }

            protected override void setExtraUI(MultipleCartsRow row)
            {
                removeButton.Visibility = ViewStates.Gone;
                cartIdContainer.Visibility = ViewStates.Gone;
            }

            /// <summary>
            /// Tints the cart image, checkmark and row number with one color chosen by highlight,
            /// and gives both backgrounds a 2-pixel stroke in that color. A background that is not
            /// a GradientDrawable is skipped by the null-conditional call.
            /// </summary>
            private void setColors(bool highlight)
            {
                var colorResId = highlight ? Resource.Color.MultipleCartsRowHighlightColor : Resource.Color.MultipleCartsRowRegularColor ;
                var color = new global::Android.Graphics.Color(ContextCompat.GetColor(backgroundView.Context, colorResId));

                cartImage.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
                (backgroundView.Background as global::Android.Graphics.Drawables.GradientDrawable)?.SetStroke(2, color);
                (cartIdContainer.Background as global::Android.Graphics.Drawables.GradientDrawable)?.SetStroke(2, color);
                checkmarkImage.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
                
                rowNumber.SetTextColor(color);
            }
        }   
    }

}
