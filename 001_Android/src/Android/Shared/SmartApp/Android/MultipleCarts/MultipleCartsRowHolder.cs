/*
 * View holder for one cart row. The constructor looks up all child views once, and populateViews
 * fills them from a MultipleCartsRow and its list position. The row's flags set the visibility of
 * the row number and check mark, the image alignment, and a highlight or regular colour. The edit
 * controls also depend on the app-wide edit mode. Subclasses can override setExtraUI to change how
 * the edit controls appear.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.Constraints;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Model;
using Constraints = Android.Support.Constraints;
using TFC = Android.Support.V4.Content;

namespace com.mivalin.android.core
{
    public class MultipleCartsRowHolder : RecyclerView.ViewHolder
    {
        public View backgroundView;
        public TextView rowNumber;
        public ImageView checkmarkImage;
        public LinearLayout cartImageContainer;
        public ImageView cartImage;
        public ViewGroup removeBtnClickableArea;
        public Button removeButton;
        public TextView cartIdTextView;
        public LinearLayout cartIdContainer;

        public MultipleCartsRowHolder(View itemView) : base(itemView)
        {
            bindViews(itemView);
        }

        public void populateViews(MultipleCartsRow row, int position)
        {
            var context = cartImage.Context;
            // The image is found by drawable name at run time. An unknown name gives id 0, and
            // SetImageResource(0) leaves the image view empty.
            int id = context.Resources.GetIdentifier(row.imageResource, "drawable", context.PackageName);
            setExtraUI(row);

            cartImage.SetImageResource(id);

            // Numbers are 1-based for display: position 0 shows "1".
            rowNumber.Text = $"{position + 1}";
            rowNumber.Visibility = (row.showRowNumber) ? ViewStates.Visible : ViewStates.Gone;
            checkmarkImage.Visibility = (row.showCheckmark) ? ViewStates.Visible : ViewStates.Gone;
            setColors(row.highlighted);

            cartIdTextView.Text = row.cartId;

            cartImageContainer.SetGravity((row.centerCartImage) ? GravityFlags.CenterHorizontal : GravityFlags.Start);
            FontsManager.Instance.overrideFont(rowNumber);
        }

        protected virtual void setExtraUI(MultipleCartsRow row)
        {
            // The edit controls show only in edit mode and only for rows whose cart image is not
            // centred. Every other case hides all three, and Gone also frees their space.
            bool editMode = SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode;
            if (editMode && !row.centerCartImage)
            {
                cartIdContainer.Visibility = ViewStates.Visible;
                removeBtnClickableArea.Visibility = ViewStates.Visible;
                removeButton.Visibility = ViewStates.Visible;
            }
            else
            {
                cartIdContainer.Visibility = ViewStates.Gone;
                removeBtnClickableArea.Visibility = ViewStates.Gone;
                removeButton.Visibility = ViewStates.Gone;
            }
        }


        /// <summary>
        /// Each lookup returns null when the inflated layout lacks that id, so the row layout is
        /// expected to contain all nine ids.
        /// </summary>
        protected void bindViews(View parent)
        {
            backgroundView = parent.FindViewById<View>(Resource.Id.backgroundView);
            rowNumber = parent.FindViewById<TextView>(Resource.Id.rowNumber);
            checkmarkImage = parent.FindViewById<ImageView>(Resource.Id.checkmarkView);
            cartImageContainer = parent.FindViewById<LinearLayout>(Resource.Id.cartImageContainer);
            cartImage = parent.FindViewById<ImageView>(Resource.Id.cartImage);
            removeBtnClickableArea = parent.FindViewById<ViewGroup>(Resource.Id.removeBtnClickableArea);
            removeButton = parent.FindViewById<Button>(Resource.Id.cartRemoveButton);
            cartIdTextView = parent.FindViewById<TextView>(Resource.Id.cartIdTV);
            cartIdContainer = parent.FindViewById<LinearLayout>(Resource.Id.cartIdContainer);
        }

        private void setColors(bool highlight)
        {
            // The chosen colour tints the cart image and check mark (SrcAtop keeps their alpha
            // shape). It also outlines both containers with a 2 px stroke and colours the row
            // number text.
            var colorId = (highlight) ? Resource.Color.MultipleCartsRowHighlightColor : Resource.Color.MultipleCartsRowRegularColor;
            Color colorRes = new Color(TFC.ContextCompat.GetColor(backgroundView.Context, colorId));
            cartImage.SetColorFilter(colorRes, PorterDuff.Mode.SrcAtop);
            (backgroundView.Background as GradientDrawable)?.SetStroke(2, colorRes);
            (cartIdContainer.Background as GradientDrawable)?.SetStroke(2, colorRes);
            checkmarkImage.SetColorFilter(colorRes, PorterDuff.Mode.SrcAtop);
            rowNumber.SetTextColor(colorRes);
        }
    }
}
