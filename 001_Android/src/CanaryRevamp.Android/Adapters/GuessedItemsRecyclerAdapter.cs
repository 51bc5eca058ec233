/*
 * Feeds a sectioned RecyclerView with up to two sections, guessed items and guessed categories,
 * each shown only when its list is non-empty. The constructor binds both lists and a reload index
 * to the hosting view's view model, so each assignment refreshes the whole list or one row.
 * getSectionCount assigns the section numbers on every SectionCount read, and the header, row and
 * count methods compare against those numbers. Tapping the button on an item row passes that item
 * to the view model.
 */
using System;
using Android.Content;
using System.Collections.Generic;
using Shared;
using Android.Support.V7.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Android.Widget;


namespace com.mivalin.android.core
{
	public class GuessedItemsRecyclerAdapter : SectionsRecyclerViewAdapter
	{
		/// <summary>
		/// Held weakly so the adapter does not keep the context alive; the add-button handler
		/// resolves it at click time.
		/// </summary>
		private WeakReference<Context> _weakContext;

		/// <summary>
		/// Section number of the items section, or -1 when it is absent; reset by getSectionCount.
		/// </summary>
		private System.Int32 guessedItemSection;
		private System.Int32 guessedCategorySection;

		IClickListener clickListener;

		List<GuessedItem> _guessedItems;

		public List<GuessedItem> guessedItems 
		{
			get
			{
				return _guessedItems;
			}
			set
			{
				_guessedItems = value;
				this.NotifyDataSetChanged ();
			}
		}

		List<GuessedCategory> _guessedCategories;

		public List<GuessedCategory> guessedCategories 
		{
			get
			{
				return _guessedCategories;
			}
			set
			{
				_guessedCategories = value;
				this.NotifyDataSetChanged ();
			}
		}

		/// <summary>
		/// The getter always returns 0, and the setter ignores -1; any other value refreshes
		/// adapter position value + 1, so 2 refreshes position 3.
		/// </summary>
		public int ReloadIndex 
		{
			get
			{
				return 0;
			}

			set
			{
				if (value != -1) 
				{
					this.NotifyItemChanged (value + 1);
				}
			}
		}

		public override int SectionCount
		{
			get 
			{
				return getSectionCount ();
			}
		}

		/// <summary>
		/// Items take section 0 when present, and categories take the next number. With no items
		/// and 3 categories, guessedCategorySection becomes 0 and the count is 1.
		/// </summary>
		private int getSectionCount()
		{
			int count = 0;

			guessedItemSection = -1;
			guessedCategorySection = -1;

			if (guessedItems != null && guessedItems.Count > 0) 
			{
				guessedItemSection = count;
				count++;
			}

			if (guessedCategories != null && guessedCategories.Count > 0) 
			{
				guessedCategorySection = count;
				count++;
			}

			return count;
		}

		public GuessedItemsRecyclerAdapter(Context context) : base ()
		{
			guessedItemSection = -1;
			guessedCategorySection = -1;

			this._weakContext = new WeakReference<Context>(context);

			// One listener with an empty body, shared by every header and row holder.
			clickListener = new RecyclerClickListener ((View view, Int32 position) => 
				{
				});

			// Each binding calls a setter on this adapter, so a new list from the view model
			// reaches the setter's NotifyDataSetChanged.
			this.CreateBinding (context as EwpsAndGuessView, this).For (s => s.guessedItems).To<EwpsAndGuessViewModel> (vm => vm.GuessedItems).Apply ();
			this.CreateBinding (context as EwpsAndGuessView, this).For (s => s.guessedCategories).To<EwpsAndGuessViewModel> (vm => vm.GuessedCategories).Apply ();
			this.CreateBinding (context as EwpsAndGuessView, this).For (s => s.ReloadIndex).To<EwpsAndGuessViewModel> (vm => vm.ReloadIndex).Apply ();
		}

		public override void bindHeaderForSection(HeaderViewHolder holder, Int32 section)
		{
			GuessedHeaderViewHolder guessedHeaderViewHolder = holder as GuessedHeaderViewHolder;

			if (section == guessedItemSection) {
				var line1 = LanguageUtils.LocalizedString ("ewpsAndGuessText1");
				var line2 = LanguageUtils.LocalizedString ("ewpsAndGuessText2");

				guessedHeaderViewHolder.itemName.Text = line1 + '\n' + line2;
			} else if (section == guessedCategorySection) {
				guessedHeaderViewHolder.itemName.Text = LanguageUtils.LocalizedString ("ewpsAndGuessMissingCategory");
			}

			guessedHeaderViewHolder.separatorView.Visibility = ViewStates.Gone;

			// Hides the separator above the first section and shows it on later ones, so a divider
			// appears only between sections.
			if (section == 0)
				guessedHeaderViewHolder.separatorView.Visibility = ViewStates.Gone;
			else
				guessedHeaderViewHolder.separatorView.Visibility = ViewStates.Visible;
		}

		public override void bindRow(RowViewHolder holder, Int32 position, Int32 section)
		{
			GuessedItemViewHolder guessedItemViewHolder = holder as GuessedItemViewHolder;

			GuessedObject gessedObjedct = null;

			if (section == guessedItemSection) {

				GuessedItem item = guessedItems [position];
				gessedObjedct = item;

				if (item.action == GuessedItemAction.Add)
					guessedItemViewHolder.addRemoveButton.SetImageResource (Resource.Drawable.Add_Product);
				else
					guessedItemViewHolder.addRemoveButton.SetImageDrawable (null);
				
				// A new listener is set on every bind, so a recycled holder acts on the item it
				// now shows, not on an earlier one.
				guessedItemViewHolder.addRemoveButton.SetOnClickListener (new OnClickListener(() => 
					{
						Context context;
						this._weakContext.TryGetTarget(out context);

						var mView = context as EwpsAndGuessView;
						mView.ViewModel.HandleItem(item);
					}));

				ImageViewItemAssociator associator = new ImageViewItemAssociator ();
				associator.associate(guessedItemViewHolder.itemImage, item, null);
			} else if (section == guessedCategorySection) {

				var cat = guessedCategories [position];
				gessedObjedct = cat;

				guessedItemViewHolder.addRemoveButton.SetImageResource (Resource.Drawable.question_mark_ic);
				// Category rows drop any listener left from an item row, so tapping them does
				// nothing.
				guessedItemViewHolder.addRemoveButton.SetOnClickListener (null);

				ImageViewItemAssociator associator = new ImageViewItemAssociator ();
				associator.associateByImageName (guessedItemViewHolder.itemImage, gessedObjedct.description);
			}

			// Reached when the section matches neither number; the holder keeps whatever it showed
			// before.
			if (null == gessedObjedct)
				return;
			
			guessedItemViewHolder.addRemoveButton.Visibility = ViewStates.Visible;
			Android.Graphics.Color color = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.mainColor));
			guessedItemViewHolder.addRemoveButton.SetColorFilter(color, Android.Graphics.PorterDuff.Mode.SrcAtop);

			guessedItemViewHolder.itemName.Text = gessedObjedct.description;

			// The quantity line appears only for a positive count; with 3, it reads the localized
			// text, a space, then 3.
			if (gessedObjedct.existingQuantity > 0) 
			{
				guessedItemViewHolder.itemQuantity.Visibility = ViewStates.Visible;
                guessedItemViewHolder.itemQuantity.Text = LanguageUtils.LocalizedString ("guessedItemAlreadyScanned") + " " + gessedObjedct.existingQuantity;
			} 
			else 
			{
				guessedItemViewHolder.itemQuantity.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Any section number that matches neither stored number yields 0 rows.
		/// </summary>
		public override Int32 numberOfItemsInSection(Int32 section)
		{
			if (section == guessedItemSection)
				return this.guessedItems.Count;
			else if(section == guessedCategorySection)
				return this.guessedCategories.Count;

			return 0;
		}

		public override HeaderViewHolder OnCreateHeader(ViewGroup parent, Int32 section)
		{
			// The view is inflated with attachToRoot false because the RecyclerView attaches it
			// itself.
			var v = LayoutInflater.From(parent.Context).Inflate(GuessedHeaderViewHolder.layhoutResource, parent, false);
			return new GuessedHeaderViewHolder(v, this.clickListener);
		}

		public override RowViewHolder OnCreateRow(ViewGroup parent, Int32 section)
		{
			var v = LayoutInflater.From(parent.Context).Inflate(GuessedItemViewHolder.layhoutResource, parent, false);
			return new GuessedItemViewHolder(v, this.clickListener);
		}


	}

}
