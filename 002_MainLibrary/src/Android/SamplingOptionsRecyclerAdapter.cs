/*
 * Shows a fixed vertical list of the two ways to add a sample, manual and scale, each with a
 * localized title and an icon. The view holder passes taps on its root layout to the adapter's
 * shared click listener, along with the row position. The adapter turns that position into an
 * option type and raises onCellSelected. One key string names both the localized text and the
 * drawable resource, so the two must match.
 */
using System;
using System.Collections.ObjectModel;

using Android.App;
using Android.Content; 
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Runtime;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Support.V4.Content;

using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.Sampling.MobileScale
{
	public class SamplingOptionsRecyclerAdapter : RecyclerView.Adapter
	{
		private IClickListener clickListener;

		public event EventHandler<AddSampleOptionType> onCellSelected;

		public SamplingOptionsRecyclerAdapter()
		{
			// Maps the tapped row position back to its option, so position 1 raises SCALE to
			// subscribers.
			this.clickListener = new RecyclerClickListener ((view, position) => {
				this.onCellSelected?.Invoke(this, ItemsSource[position]);
			}, null);
		}

		public override int ItemCount
		{
			get { return ItemsSource.Count; }
		}

		/// <summary>
		/// The order of this list sets the row order: MANUAL comes first and SCALE second.
		/// </summary>
		private ObservableCollection<AddSampleOptionType> ItemsSource = new ObservableCollection<AddSampleOptionType> {
			AddSampleOptionType.MANUAL,
			AddSampleOptionType.SCALE
		};

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			AddSampleOptionType sampleOption = ItemsSource[position];

			SamplingOptionsViewHolder viewHolder = holder as SamplingOptionsViewHolder;

			string nameOfMethod = "";
			// Picks one key that is used for both the localized title and the icon lookup below.
			switch (sampleOption) 
			{
			case AddSampleOptionType.MANUAL:
				nameOfMethod = "samplingOptionManual";
				break;
			case AddSampleOptionType.SCALE:
				nameOfMethod = "samplingOptionScale";
				break;
			}

			string strSampleOptionKey = LanguageUtils.LocalizedString(nameOfMethod);

			viewHolder.sampleOptionTitle.Text = strSampleOptionKey;

			// Finds a Resource.Drawable field by that key through reflection, so each key needs a
			// drawable with exactly that name.
			var resourceId = (int)typeof(Resource.Drawable).GetField(nameOfMethod)?.GetValue(null); 
			Drawable icon = ContextCompat.GetDrawable (Android.App.Application.Context, resourceId);

			viewHolder.sampleImageView.SetImageDrawable (icon);
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From (parent.Context).Inflate (Resource.Layout.cell_sampling_option, parent, false);

			SamplingOptionsViewHolder vh = new SamplingOptionsViewHolder (itemView, clickListener);

			return vh;
		}
	}

	internal class SamplingOptionsViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
	{
		protected IClickListener clickListener;

		internal TextView sampleOptionTitle;
		internal ImageView sampleImageView;


		public SamplingOptionsViewHolder(View itemView, IClickListener listener) : base(itemView)
		{
			this.clickListener = listener;

			this.sampleOptionTitle = itemView.FindViewById <TextView> (Resource.Id.sampleOptionTitle);
			this.sampleImageView = itemView.FindViewById <ImageView> (Resource.Id.sampleImageView);

			var mainSamplingOptionRelativeLayout = itemView.FindViewById <RelativeLayout> (Resource.Id.mainSamplingOptionRelativeLayout);
			// Taps anywhere on the cell's root layout reach OnClick on this holder.
			mainSamplingOptionRelativeLayout.SetOnClickListener (this);
		}


		public void OnClick (View v)
		{
			if (this.clickListener != null) {
				// AdapterPosition is the holder's current position in the adapter, and the
				// adapter's listener uses it as an index into its options.
				this.clickListener.onSafeClick (v, this.AdapterPosition);
			}
		}
	}
}
