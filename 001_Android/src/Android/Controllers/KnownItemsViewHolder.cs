/*
 * Holds the views of a known-item row and switches its style through quantityChanged. The setter
 * applies either the changed or the regular style every time. A recycled holder therefore drops
 * the style of the row it showed before, as long as the adapter sets the flag on each bind.
 */
using Android.Graphics;
using Android.Media;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using com.mivalin.android.core.sdk;
using Android.Support.Constraints;

namespace com.mivalin.android.core
{
    public class KnownItemsViewHolder : RecyclerView.ViewHolder
    {
        public ImageView image;
        public SmartScalableTextView itemTitle;
        public SmartScalableTextView itemQuantity;
        public Button addButton;
        public Button removeButton;
        private bool _quantityChanged;
        private ConstraintLayout background;

        /// <summary>
        /// Both branches run on every assignment, even when the value is unchanged.
        /// </summary>
        public bool quantityChanged
        {
            get
            {
                return _quantityChanged;
            }
            set
            {
                _quantityChanged = value;
                if(_quantityChanged) {
                    setChangedColors();
                }
                else {
                    setRegularColors();
                }
            }
        }

        public KnownItemsViewHolder(View itemView) : base(itemView)
		{
            this.image = itemView.FindViewById<ImageView>(Resource.Id.knownItemRowImageView);
            this.itemTitle = itemView.FindViewById<SmartScalableTextView>(Resource.Id.knownItemRowTextView);
            this.itemQuantity = itemView.FindViewById<SmartScalableTextView>(Resource.Id.knownItemRowQuantityTextView);
            this.addButton = itemView.FindViewById<Button>(Resource.Id.knownItemRowPlusButton);
            this.removeButton = itemView.FindViewById<Button>(Resource.Id.knownItemRowMinusButton);
            // Its drawable is swapped to mark changed rows. A layout without this id leaves it
            // null, and setting quantityChanged would then fail.
            this.background = itemView.FindViewById<ConstraintLayout>(Resource.Id.byobRowBackground);
        }

        /// <summary>
        /// Passes true to overrideFont for the quantity text and sets the changed-row drawable.
        /// setRegularColors passes false and sets the normal row drawable.
        /// </summary>
        private void setChangedColors()
        {
            var font = FontsManager.Instance;
            font.overrideFont(this.itemQuantity, true);
            this.background.SetBackgroundResource(Resource.Drawable.known_item_changed_row_background);
        }

        private void setRegularColors()
        {
            var font = FontsManager.Instance;
            font.overrideFont(this.itemQuantity, false);
            this.background.SetBackgroundResource(Resource.Drawable.known_items_row_background);
        }
    }
}
