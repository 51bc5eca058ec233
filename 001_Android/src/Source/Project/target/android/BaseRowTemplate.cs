/*
 * Defines RecyclerView view holders for item rows: each constructor finds its child views by
 * resource id once, so binding code reads them as properties instead of searching the layout on
 * every bind. The base holder registers itself as the click listener of the constraint layout and
 * forwards taps, with the row's adapter position, to an optional IClickListener. Selected-row
 * holders add price, deposit, tag and VAT views and ask each subclass which id holds the per-unit
 * text, while the leaf classes add quantity, weight or bundle controls. Dispose overrides clear
 * their own references first and then call up the chain, so the base unregisters the click
 * listener last.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Support.V4.Content;
using com.mivalin.android.core.sdk;
using Android.Support.V7.Widget;
using Android.Support.Constraints;

namespace com.mivalin.android.core
{
	/// <summary>
	/// Also answers the extra-info queries of IItemInfoExtenderRow from the rootLayout found in the
	/// constructor.
	/// </summary>
	public abstract class BaseRowTemplate : RecyclerView.ViewHolder, View.IOnClickListener, IItemInfoExtenderRow
	{
		/// <summary>
		/// Optional; when it is null, ClickedOnRow does nothing and taps on the row have no effect.
		/// </summary>
		protected IClickListener clickListener;

		public CardView rootLayout { get; private set; }
		public ConstraintLayout constraintLayout { get; private set; }
		public View tagIndicator { get; private set; }
		public TextView itemName { get; private set; }
		public ImageView itemImage { get; private set; }
		public TextView vsc { get; private set; }

		/// <summary>
		/// Runtime wrapper constructor: it looks up no views, so every view property stays null on
		/// an instance built this way.
		/// </summary>
		public BaseRowTemplate(IntPtr javaRef, Android.Runtime.JniHandleOwnership transfer) : base(javaRef, transfer) { }

		public BaseRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView)
		{
			rootLayout = itemView.FindViewById<CardView>(Resource.Id.itemRowLayout);
			constraintLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.itemRowConstraintLayout);
			tagIndicator = itemView.FindViewById<View>(Resource.Id.tagIndicator);
			itemName = itemView.FindViewById<TextView>(Resource.Id.tvItemName);
			itemImage = itemView.FindViewById<ImageView>(Resource.Id.itemImage);
			vsc = itemView.FindViewById<TextView>(Resource.Id.tvVsc);

			this.clickListener = clickListener;
			// Only the constraint layout receives the listener, and it must exist in the inflated
			// layout, since a missing id gives null and this call then throws a
			// NullReferenceException.
			constraintLayout.SetOnClickListener(this);
		}

		/// <summary>
		/// Java-facing entry point; it routes through the virtual ClickedOnRow so subclasses can
		/// change the reaction without registering listeners again.
		/// </summary>
		public void OnClick(View v)
		{
			ClickedOnRow(v);
		}

		protected virtual void ClickedOnRow(View v)
		{
			if (clickListener != null)
			{
				// AdapterPosition is read at click time, so it follows moves in the list; it can
				// be RecyclerView.NoPosition (-1) while the holder is being laid out or removed.
				clickListener.OnClick(v, AdapterPosition);
			}
		}

		public SmartPlaceHolderTextView getExtraInfoTextView()
		{
			// Searched under rootLayout on every call rather than cached; returns null when the
			// row layout has no extraInfoTextView.
			return rootLayout.FindViewById<SmartPlaceHolderTextView>(Resource.Id.extraInfoTextView); 
		}

		public Color? getExtraInfoTextColor()
		{
			// Despite the nullable return type this always yields a value, resolved from the
			// itemRowExtraInfoLabelTextColor resource through the row's context.
			return new Color(ContextCompat.GetColor(rootLayout.Context, Resource.Color.itemRowExtraInfoLabelTextColor));
		}

		public bool isExtraInfoLabelHidden()
		{
			// Rows of this family always report the extra-info label as hidden.
			return true;
		}

		/// <summary>
		/// Subclass overrides null their own views and then call this, so shared references are
		/// cleared last; detaching the listeners drops the Java views' reference back to this
		/// holder.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				tagIndicator = null;
				itemName = null;
				itemImage = null;
				vsc = null;

				if (constraintLayout != null)
				{
					constraintLayout.SetOnClickListener(null);
					constraintLayout = null;
				}

				rootLayout = null;

				if (ItemView != null)
				{
					ItemView.SetOnClickListener(null);
					ItemView = null;
				}
			}

			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Compact row that adds quantity and weight text views to the base views and keeps the base
	/// click handling unchanged.
	/// </summary>
	public class CollapsedRowTemplate : BaseRowTemplate
	{
		public TextView tvQuantity { get; private set; }
		public TextView weightTv { get; private set; }
		public TextView weightUnitTv { get; private set; }


		public CollapsedRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView, clickListener)
		{
			tvQuantity = itemView.FindViewById<TextView>(Resource.Id.tvQuantity);
			weightTv = itemView.FindViewById<TextView>(Resource.Id.tvWeight);
			weightUnitTv = itemView.FindViewById<TextView>(Resource.Id.tvWeightUnit);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				tvQuantity = null;
				weightTv = null;
				weightUnitTv = null;

			}

			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Shared layer for the selected-row layouts, whose subclasses differ in their quantity
	/// controls and in which id holds the per-unit text.
	/// </summary>
	public abstract class SelectedRowTemplate : BaseRowTemplate
	{
		public ImageView itemIcon { get; private set; }
		public TextView tvPromo { get; private set; }
		public LinearLayout tagsLayout { get; private set; }
		public TextView tvDeposit { get; private set; }
		public SmartCurrencyTextView depositAmount { get; private set; }
		public SmartCurrencyTextView unitPrice { get; private set; }
		public SmartCurrencyTextView itemPrice { get; private set; }
		public TextView tvPerUnit { get; private set; }
		public SmartScalableTextView unitWithVATTextView { get; private set; }
		public SmartScalableTextView totalWithVATTextView { get; private set; }

		public SelectedRowTemplate(IntPtr javaRef, Android.Runtime.JniHandleOwnership transfer) : base(javaRef, transfer) { }

		public SelectedRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView, clickListener)
		{
			itemIcon = itemView.FindViewById<ImageView>(Resource.Id.ivItemIcon);
			tvPromo = itemView.FindViewById<TextView>(Resource.Id.tvPromo);
			tvDeposit = itemView.FindViewById<TextView>(Resource.Id.tvDeposit);
			depositAmount = itemView.FindViewById<SmartCurrencyTextView>(Resource.Id.tvDepositCurrency);
			tagsLayout = itemView.FindViewById<LinearLayout>(Resource.Id.tagsLayout);
			unitPrice = itemView.FindViewById<SmartCurrencyTextView>(Resource.Id.unitPrice);
			itemPrice = itemView.FindViewById<SmartCurrencyTextView>(Resource.Id.itemPrice);
			// getPerUnitTextViewResourceId is virtual and runs here, inside the base constructor
			// and before any subclass constructor body, so overrides must return a constant and
			// not read subclass fields.
			tvPerUnit = itemView.FindViewById<TextView>(getPerUnitTextViewResourceId());
			unitWithVATTextView = itemView.FindViewById<SmartScalableTextView>(Resource.Id.unitWithVATTextView);
			totalWithVATTextView = itemView.FindViewById<SmartScalableTextView>(Resource.Id.totalWithVATTextView);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				itemIcon = null;
				tvPromo = null;
				tvDeposit = null;
				depositAmount = null;
				tagsLayout = null;
				unitPrice = null;
				itemPrice = null;
				tvPerUnit = null;
				unitWithVATTextView = null;
				totalWithVATTextView = null;
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Resource id of the per-unit text view; the regular and fixed-quantity rows share
		/// pricePerUnit, weighted rows use weightPerUnit.
		/// </summary>
		protected abstract int getPerUnitTextViewResourceId();
	}

	public class SelectedRegularRowTemplate : SelectedRowTemplate
	{
		public Button quantitySelector { get; private set; }
		public ImageButton removeButton { get; private set; }
		public ImageButton addButton { get; private set; }

		public SelectedRegularRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView, clickListener)
		{
			quantitySelector = itemView.FindViewById<Button>(Resource.Id.quantitySelector);
			removeButton = itemView.FindViewById<ImageButton>(Resource.Id.removeButton);
			addButton = itemView.FindViewById<ImageButton>(Resource.Id.addButton);
		}

		protected override int getPerUnitTextViewResourceId()
		{
			return Resource.Id.pricePerUnit;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				quantitySelector = null;
				removeButton = null;
				addButton = null;
			}

			base.Dispose(disposing);
		}
	}

	public class SelectedWeightedRowTemplate : SelectedRowTemplate
	{
		public TextView tvWeight { get; private set; }
		public TextView tvWeightUnit { get; private set; }

		public SelectedWeightedRowTemplate(IntPtr javaRef, Android.Runtime.JniHandleOwnership transfer) : base(javaRef, transfer) { }

		public SelectedWeightedRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView, clickListener)
		{
			tvWeight = itemView.FindViewById<TextView>(Resource.Id.weight);
			tvWeightUnit = itemView.FindViewById<TextView>(Resource.Id.weightUnit);
		}

		protected override int getPerUnitTextViewResourceId()
		{
			return Resource.Id.weightPerUnit;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				tvWeight = null;
				tvWeightUnit = null;
			}

			base.Dispose(disposing);
		}
	}

	public class DepartmentRowTemplate : SelectedRowTemplate
	{
		/// <summary>
		/// Hides the inherited itemPrice property; the constructor fills it from the same itemPrice
		/// id, so both names point at one view.
		/// </summary>
		public SmartCurrencyTextView itemPrice;

		public DepartmentRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView, clickListener)
		{
			itemPrice = itemView.FindViewById<SmartCurrencyTextView>(Resource.Id.itemPrice);
		}

		protected override int getPerUnitTextViewResourceId()
		{
			return 0;
		}
	}

	public class SelectedFixedQuantityRowTemplate : SelectedRowTemplate
	{
		public TextView quantityTextView { get; private set; }

		public SelectedFixedQuantityRowTemplate(IntPtr javaRef, Android.Runtime.JniHandleOwnership transfer) : base(javaRef, transfer) { }

		public SelectedFixedQuantityRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView, clickListener)
		{
			// Reads the quantitySelector id, which the regular row treats as a Button, as a plain
			// TextView here.
			quantityTextView = itemView.FindViewById<TextView>(Resource.Id.quantitySelector);
		}

		protected override int getPerUnitTextViewResourceId()
		{
			return Resource.Id.pricePerUnit;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				quantityTextView = null;
			}

			base.Dispose(disposing);
		}
	}

	public class SelectedCombinedItemRowTemplate : SelectedRowTemplate
	{
		public SmartDescriptionedTextView quantityTextView { get; private set; }
		public ImageView viewItemsButton { get; private set; }

		public SelectedCombinedItemRowTemplate(IntPtr javaRef, Android.Runtime.JniHandleOwnership transfer) : base(javaRef, transfer) { }

		public SelectedCombinedItemRowTemplate(View itemView, IClickListener clickListener = null) : base(itemView, clickListener)
		{
			quantityTextView = itemView.FindViewById<SmartDescriptionedTextView>(Resource.Id.bundledItemsQuantity);
			viewItemsButton = itemView.FindViewById<ImageView>(Resource.Id.viewItemsButton);
		}

		protected override int getPerUnitTextViewResourceId()
		{
			return 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				quantityTextView = null;
				viewItemsButton = null;
			}

			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Holder for the list footer: it keeps the view and does no lookups or click wiring.
	/// </summary>
	public class FooterViewTemplate : RecyclerView.ViewHolder
	{
		public FooterViewTemplate(View itemView) : base(itemView)
		{
		}
	}
}
