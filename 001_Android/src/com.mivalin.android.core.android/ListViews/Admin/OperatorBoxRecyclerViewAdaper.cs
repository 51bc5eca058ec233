/*
 * Shows a list of boxes in a RecyclerView, one row per box with its id, description and online
 * state. Replacing the boxes list refreshes every row. Each row passes a click on its main layout,
 * together with its current adapter position, to the click listener given to the adapter.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core.ListViews.Admin
{
    public class OperatorBoxRecyclerViewAdaper : RecyclerView.Adapter
    {
        private List<SmartBox> _boxes;
        /// <summary>
        /// The setter notifies the RecyclerView, so a bound list replacement redraws all rows.
        /// </summary>
        public List<SmartBox> boxes
        {
            get
            {
                return _boxes;
            }
            set
            {
                _boxes = value;
                NotifyDataSetChanged();
            }
        }

        public override int ItemCount
        {
            get
            {
                // A null list counts as empty, so the view can bind before any boxes are loaded.
                return boxes?.Count ?? 0;
            }
        }

        IClickListener clickListener;

        public OperatorBoxRecyclerViewAdaper(IClickListener clickListener)
        {
            this.clickListener = clickListener;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{ 
            var box = boxes[position];
            var view = holder as OperatorBoxViewHolder;

            var boxNumer = box.id.ToString();

            view.waveNumberTV.Text = boxNumer;
            view.waveTitleTV.Text = box.description;

            // The toggle only mirrors box.online here.
            view.toggleButton.Checked = box.online;

		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.operator_smartbox_item, parent, false);

            // Every holder shares the adapter's click listener.
            return new OperatorBoxViewHolder(itemView, clickListener);
        }

    }

    internal class OperatorBoxViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        protected IClickListener clickListener { get; set; }
        internal Android.Widget.ToggleButton toggleButton;
        internal Android.Widget.TextView waveTitleTV;
        internal Android.Widget.TextView waveNumberTV;

        private Android.Support.Constraints.ConstraintLayout mainView;

        public OperatorBoxViewHolder(View itemView, IClickListener clickListener) : base(itemView)
        {
            toggleButton = itemView.FindViewById<Android.Widget.ToggleButton>(Resource.Id.toggleButton1);
            waveTitleTV = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.waveTitleTV);
            waveNumberTV = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.numberTV);

            // Clicks are taken on this container, not on the toggle or the text views.
            mainView = itemView.FindViewById<Android.Support.Constraints.ConstraintLayout>(Resource.Id.relativeLayout2);
            this.clickListener = clickListener;

            var views = new List<View>
            {
                waveNumberTV,
                waveTitleTV
            };

            FontsManager.Instance.overrideFonts(views);

            mainView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            // AdapterPosition is read at click time, so it reflects the row's current place in the
            // list.
            clickListener?.OnClick(v, AdapterPosition);
        }
    }
}
