/*
 * A list adapter for past transactions. A data binding pushes the view model's historical orders
 * into ItemsSource, and the setter redraws the whole list. Each bound row shows the order id,
 * checkout time and total. Its invoice button is wired to load that order into the selected-order
 * inspector and navigate to the invoice screen.
 */
using Android.Content;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Shared;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;

namespace com.mivalin.android.core
{
	public class HistoricalTransactionsRecyclerAdapter : RecyclerView.Adapter
	{
		private Context mContext;

		/// <summary>
		/// The `as` cast yields null when the context is not a HistoricalTransactionsView, and the
		/// binding then has no view to bind against.
		/// </summary>
		private HistoricalTransactionsView mainView
		{
			get
			{
				return mContext as HistoricalTransactionsView;
			}
		}

		private IClickListener clickListener;

		List<SmartOrder> _itemsSource;

		public List<SmartOrder> ItemsSource 
		{
			get
			{
				return _itemsSource;
			}
			set
			{
				_itemsSource = value;
				// Every assignment, including a binding update, redraws the full list instead of
				// diffing it.
				this.NotifyDataSetChanged ();
			}
		}

		public HistoricalTransactionsRecyclerAdapter(Context context)
		{
			this.mContext = context;

			clickListener = new RecyclerClickListener ((View view, int position) => 
				{
				});

			// Binds ItemsSource one way from the view model's HistoricalOrders, so new order lists
			// arrive through the setter.
			this.CreateBinding (this.mainView, this).For (src => src.ItemsSource).To<HistoricalTransactionsViewModel> (vm => vm.historicalOrdersModelInspector.HistoricalOrders).Apply ();

		}

		public override int ItemCount
		{
			get
			{
				// A null source counts as an empty list, so nothing is bound before the first data
				// arrives.
				return this.ItemsSource?.Count ?? 0;
			}
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var smartOrder = this.ItemsSource [position];

			var historicalTransactionsViewHolder = holder as HistoricalTransactionViewHolder;

			// Set historical transactions data here
			historicalTransactionsViewHolder.historicalTransactionId.Text = smartOrder?.id.ToString() ?? "";

			historicalTransactionsViewHolder.historicalTransactionDate.Text = smartOrder.checkoutTimeStr;

			historicalTransactionsViewHolder.historicalTransactionAmount.Money = smartOrder.totalPrice;

			// The listener is replaced on every bind and captures this row's order, so a recycled
			// holder opens the order it currently shows.
			historicalTransactionsViewHolder.viewHistoricalTransactionBtn.SetOnClickListener (new OnClickListener(() => // View invoice
				{
					var invoiceModelInspector = SmartResolver.GetInstance<ISelectedHistoricalOrderModelInspector>();
					// The inspector is initialized first, then given the order id, and only then
					// is the invoice screen opened.
					invoiceModelInspector.Initialize();
					invoiceModelInspector.OrderId = smartOrder.id;
					SmartNavigator.Instance.Navigate<InvoiceViewModel>(null);

				}));

			bool isLtr;
			// TryParse leaves isLtr false when the string does not parse. "true" keeps the arrow
			// as it is, while "false" or any other text mirrors it.
			bool.TryParse (LanguageUtils.LocalizedString ("isLtr"), out isLtr);

			if (!isLtr)
				historicalTransactionsViewHolder.viewHistoricalTransactionBtn.ScaleX = -1f;

		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// The view is inflated without attaching to the parent, because RecyclerView adds row
			// views itself. viewType is ignored, so every row uses this one layout.
			var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.historical_transaction_details, parent, false);

			var historicalTransactionsViewHolder = new HistoricalTransactionViewHolder (v, this.clickListener);

			return historicalTransactionsViewHolder;
		}

	}

}
