/*
 * Holds the views of one override-reason row and reports taps on the row through an
 * IClickListener, along with the row's adapter position. The adapter sets the text, selection flag
 * and colors on bind. The holder itself only looks up its views, applies the regular font and
 * listens for clicks on mainView.
 */
using Android.Support.Constraints;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
    public class ValidationOverrideReasonViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        protected IClickListener clickListener;

        public TextView reasonTextView;
        public View selectionCircle;
        private ConstraintLayout mainView;
        public ConstraintLayout background;
        public bool isSelected;

        public ValidationOverrideReasonViewHolder(View itemView, IClickListener clickListener) : base(itemView)
        {
            this.clickListener = clickListener;

            reasonTextView = itemView.FindViewById<TextView>(Resource.Id.OverrideReasonTextView);
            selectionCircle = itemView.FindViewById(Resource.Id.selectionCircle);
            mainView = itemView.FindViewById<ConstraintLayout>(Resource.Id.overrideReasonItemLayout);
            background = itemView.FindViewById<ConstraintLayout>(Resource.Id.pushReasonRowBackground);
            isSelected = false;

            FontsManager.Instance.overrideFont(reasonTextView, false);

            mainView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            // The flag is set at once, but the adapter overwrites it from the reason's isSelected
            // on the next bind; the listener may be null, in which case the tap only sets the
            // flag.
            isSelected = true;
            if (clickListener != null)
            {
                clickListener.OnClick(v, AdapterPosition);
            }
        }
    }
}
