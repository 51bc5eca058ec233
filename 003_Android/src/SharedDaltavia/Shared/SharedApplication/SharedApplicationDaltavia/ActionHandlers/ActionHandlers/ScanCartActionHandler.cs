/*
 * Scans a cart barcode into the current order through IScanCartServiceAgent. The success callback
 * runs the base order-change logic, stores the order, refreshes currency info and sets
 * CartScanned, or CartNotFoundError for a null order. Error 210 fills the {maxCartNumber}
 * placeholder from the app configuration and alerts, 314 inserts a localized cart word into the
 * message, and 208 becomes CartAlreadyScanned. Warning 209 that carries an order is treated as a
 * success.
 */
using System.Threading.Tasks;

using MivaLin.ServiceAgent;
using com.mivalin.devices.api;
using Shared.MivaLin.Model;
using Shared.MivaLin.Views.Converters;

namespace Shared
{
	public class ScanCartActionHandler : ChangeOrderActionHandler, iScanCartActionHandler
	{
		SmartBarcode barcode;
		ScanCartAction action;	

		public void Initialize(SmartBarcode barcode, ScanCartAction action, System.Action<ActionHandlerOutcome> warningCallback)
		{
			this.barcode = barcode;
			this.action = action;
			this.warningCallback = warningCallback;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IScanCartServiceAgent> ();
			serviceAgent.Initialize (barcode, action, successCallback);
			await ExecuteAsync (serviceAgent);

			return outcome;
		}

		protected override void successCallback (SmartOrder order, Shopper shopper) 
		{
			base.successCallback (order, shopper);

			var transactionManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			transactionManager.SetSmartOrder(order);

			SmartCurrency.updateInfo();

			generateOutcome(order);
		}

		private void generateOutcome(SmartOrder order)
		{
			outcome = order == null ? ActionHandlerOutcome.CartNotFoundError : ActionHandlerOutcome.CartScanned;
		}

		protected override void ReportError(SmartException smartException)
		{
			if (smartException.code == 210)
			{
				var maxCartNumberConfig = SmartResolver.GetInstance<IApplicationLifecycleManager>().GetAppConfiguration().userFlowConfiguration.maxCartNum;
				smartException.description = smartException.description.Replace("{maxCartNumber}", string.Format("{0}", maxCartNumberConfig));
				// Set explicitly because this branch shows its own popup instead of going through
				// the base reporter.
				outcome = ActionHandlerOutcome.Failed;
				SmartPopup.Instance.Alert(smartException);
			}
			else if (smartException.code == 314)
			{
				// Code 314 is reported only when the current order has at least one cart;
				// otherwise nothing is shown and the outcome stays Failed.
				if (transactionLifecycleManager.GetSmartOrder()?.carts?.Count > 0)
				{
					var cartType = transactionLifecycleManager.GetSmartOrder().carts[0].type;
					var cartIdentifier = LanguageUtils.LocalizedString("cart");
					// The first cart's type picks the word: no type or Trolley gives "basket", any
					// other type gives "cart"; the message must contain a {0} slot.
					if (!cartType.HasValue || cartType == CartType.Trolley)
					{
						cartIdentifier = LanguageUtils.LocalizedString("basket");
					}

					smartException.message = string.Format(smartException.message, cartIdentifier);

					base.ReportError(smartException);
				}
			}
			else if (smartException.code == 208)
			{
				outcome = ActionHandlerOutcome.CartAlreadyScanned;
			}
			else
			{
				base.ReportError(smartException);
			}
		}

		protected override void ReportWarning(SmartWarning smartWarning)
		{
			if (smartWarning is OrderSmartWarning)
			{
				OrderSmartWarning orderWarning = smartWarning as OrderSmartWarning;

				// For 209 the warning's order is applied as a normal scan and no popup is shown;
				// other order warnings store the order and shopper, then show the base warning
				// popup.
				if (smartWarning.code == 209)
				{
					successCallback(orderWarning.smartOrder, orderWarning.shopper);
					return;
				}
				else
				{
					transactionLifecycleManager.SetSmartOrder(orderWarning.smartOrder);
					transactionLifecycleManager.SetShopper(orderWarning.shopper);
				}
			}
			base.ReportWarning(smartWarning);
		}
	}
}
