/*
 * Shows the view model's payment options as one row per option, bound through MvvmCross to
 * PaymentOptionsViewModel.PaymentOptions, and each assignment refreshes the whole list. Tapping a
 * row executes PaymentSelectedCommand with the option at that position. Each row's image comes
 * from a reflection lookup of a drawable whose field name equals the option's title key.
 */
using System;
using Android.Content;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Shared;
using com.mivalin.android.core.sdk;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using Android.Support.V4.Content;
using Android.Graphics.Drawables;
namespace com.mivalin.android.core
{
	public class PaymentOptionsRecyclerAdapter : RecyclerView.Adapter
	{

		private WeakReference<Context> _weakContext;
		private IClickListener clickListener;

		List<PaymentOption> _itemsSource;

		public List<PaymentOption> ItemsSource 
		{
			get
			{
				return _itemsSource;
			}
			set
			{
				_itemsSource = value;
				this.NotifyDataSetChanged ();
			}
		}

		public PaymentOptionsRecyclerAdapter(Context context)
		{
			this._weakContext = new WeakReference<Context>(context);

			// Resolves the view at tap time rather than holding it, and indexes ItemsSource by the
			// tapped position.
			clickListener = new RecyclerClickListener ((View view, int position) => 
				{

					Context currentContext;
					_weakContext.TryGetTarget(out currentContext);

					var canaryView = currentContext as PaymentOptionsView;

					canaryView.ViewModel.PaymentSelectedCommand.Execute(this.ItemsSource[position]);

				});

			this.CreateBinding (context as PaymentOptionsView, this).For (src => src.ItemsSource).To<PaymentOptionsViewModel> (vm => vm.PaymentOptions).Apply ();

		}

		public override int ItemCount
		{
			get
			{
				// A null list counts as zero rows.
				return this.ItemsSource?.Count ?? 0;
			}
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var paymentOption = this.ItemsSource [position];

			var paymentOptionsViewHolder = holder as PaymentOptionsViewHolder;

			paymentOptionsViewHolder.paymentOptionTitle.Key = paymentOption.titleKey;

			try {
				// A title key with no matching drawable field yields null here, so reading its
				// value throws, and the empty catch swallows that.
				var drawableResourceIDField = typeof(Resource.Drawable).GetField(paymentOption.titleKey);

				// Check if we have a resource for the indicated drawable. In case we don't have
				// the resource, leave the corresponding image view empty.
				if(paymentOption.paymentOptionsType != PaymentOptionsType.EziSwipe)
				{
                
	                // Only options other than EziSwipe reach this lookup; the field's value is
	                // used as the drawable's resource id.
	                Drawable drawable = ContextCompat.GetDrawable(Android.App.Application.Context, (int)drawableResourceIDField.GetValue(null));
					paymentOptionsViewHolder.paymentImageView.SetImageDrawable (drawable);
				}



			}catch{

			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// Every row inflates the same layout and shares the one click listener.
			var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.payment_options_row, parent, false);

			var paymentOptionsViewHolder = new PaymentOptionsViewHolder (v, this.clickListener);

			return paymentOptionsViewHolder;
		}

	}

}
