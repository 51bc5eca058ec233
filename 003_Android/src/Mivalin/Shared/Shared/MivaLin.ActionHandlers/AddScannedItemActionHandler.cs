/*
 * Adds a scanned barcode to an order through a resolved service agent and turns the result into an
 * ActionHandlerOutcome. Initialize must run first, because ExecuteAsync only forwards the stored
 * fields to the agent along with successCallback. It then awaits the base ExecuteAsync, and the
 * overridden hooks below set outcome. A success stores the returned order as the current one. A
 * network failure records the item offline, or flags a gift card activation. Specific error and
 * warning codes map to their own outcomes.
 */
using System;
using System.Threading.Tasks;
using com.mivalin.devices.api;
using Shared;
using MivaLin.ServiceAgent;
using Shared.MivaLin.Model;

namespace Shared
{
	public class AddScannedItemActionHandler : ChangeOrderActionHandler, IAddScannedItemActionHandler
	{
		long orderId;
		protected com.mivalin.devices.api.SmartBarcode barcode;
		protected Shared.MivaLin.Model.BarcodeEntryMethod entryMethod;
		protected int quantity;
		/// <summary>
		/// Reaches only the offline add-or-update path; it is never passed to the service agent.
		/// </summary>
		protected Int64? scannedItemId;
		protected string activationCode;
		protected Double? weight;

		/// <summary>
		/// Only stores state, with no call made here. Leaving activationCode null sends a network
		/// failure down the offline item path instead of the gift card path.
		/// </summary>
		public void Initialize(long orderId, com.mivalin.devices.api.SmartBarcode barcode, MivaLin.Model.BarcodeEntryMethod entryMethod, int quantity,Double? weight,Action<ActionHandlerOutcome> warningCallback, Int64? scannedItemId = null,string activationCode = null)
		{
			this.orderId = orderId;
			this.barcode = barcode;
			this.entryMethod = entryMethod;
			this.quantity = quantity;
			this.warningCallback = warningCallback;
			this.scannedItemId = scannedItemId;
			this.activationCode = activationCode;
            this.weight=weight;
		}

		/// <summary>
		/// Virtual, so a subclass can return a different agent; it resolves a fresh lookup on every
		/// ExecuteAsync.
		/// </summary>
		protected virtual IAddScannedItemServiceAgent getServiceAgent()
		{
			return SmartResolver.GetInstance<IAddScannedItemServiceAgent>();
		}

		public  async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			//begin with a call to the service agents initialize using all action handler parameters as passed in.
			IAddScannedItemServiceAgent serviceAgent = getServiceAgent();
            serviceAgent.Initialize (this.orderId, this.barcode, this.entryMethod, this.quantity, this.weight, successCallback, activationCode);

			await this.ExecuteAsync (serviceAgent);
			// Returns whatever the success callback or the overridden hooks assigned to outcome
			// during the await.
			return outcome;
		}

		/// <summary>
		/// The base handling runs first, then the order becomes the current one in the transaction
		/// lifecycle manager, and only then is Success set.
		/// </summary>
		protected override void successCallback(SmartOrder order, Shopper shopper){
			base.successCallback (order, shopper);
			SmartResolver.GetInstance<ITransactionLifecycleManager> ().SetSmartOrder (order);
			this.generateOutcome ();
		}

		private void generateOutcome()
		{
			this.outcome = ActionHandlerOutcome.Success;
		}

		/// <summary>
		/// Network failures skip the base handling entirely and are treated as offline requests.
		/// </summary>
		protected override void handleNetworkException(SmartException smartException)
		{
			handleOfflineRequest();
		}

		private void handleOfflineRequest()
		{
			// When an activation code is present, nothing is stored offline and the outcome is
			// GiftCardActivationOffline.
			if (activationCode != null) {
				this.outcome = ActionHandlerOutcome.GiftCardActivationOffline;
				return;
			}

			handleOfflineItem();
			this.outcome = ActionHandlerOutcome.Offline;
		}
		/// <summary>
		/// Builds an offline item marked SCANNED. It is added or updated in the active order only
		/// when its barcode data is not the empty string, and in that case the active order list is
		/// then pruned.
		/// </summary>
		protected virtual void handleOfflineItem()
		{
            OfflineItemHandler offlineItemHandler = new OfflineItemHandler ();
            ScannedItem offlineScannedItem = offlineItemHandler.generateOfflineScannedItem (this.barcode, this.quantity, Shared.BarcodeEntryAction.SCANNED);
            if (offlineScannedItem.scannedBarcode.Data != "") {
                offlineItemHandler.addOrUpdateOfflineItemInActiveOrder (offlineScannedItem, this.quantity,this.scannedItemId);
                offlineItemHandler.removeItemFromActiveOrderListIfNeccessary ();
			}
		}
		
		protected override void ReportError(SmartException smartException)
		{
			// Code 311 shows an alert with the barcode data and leaves outcome unchanged, 120
			// gives ItemOverweight, 124 gives MarkdownItem, and any other code goes to the base.
			if (smartException.code == 311) {
				SmartPopup.Instance.Alert (smartException, barcode.Data);
			} else if(smartException.code == 120){
				this.outcome = ActionHandlerOutcome.ItemOverweight;
			}else if(smartException.code == 124){
                this.outcome = ActionHandlerOutcome.MarkdownItem;
			}else
			    base.ReportError(smartException);
		}

		protected override void  ReportWarning(SmartWarning smartWarning){
			// Warning 121 hands the barcode to the gift card inspector. A linked item warning
			// fills the linked item inspector, using message as the title and description as the
			// subtitle. Any other warning falls through to the base.
			if (smartWarning.code == 121) {
				IGiftCardValidationModelInspector giftCardValidationModelInspector = SmartResolver.GetInstance<IGiftCardValidationModelInspector> ();
				giftCardValidationModelInspector.barcode = this.barcode;
				this.outcome = ActionHandlerOutcome.ItemIsGiftCard;
			}else if(smartWarning is LinkedItemSmartWarning){
				LinkedItemSmartWarning linkedItemSmartWarning = (LinkedItemSmartWarning)smartWarning;
				ILinkedItemModelInspector linkedItemModelInspector = SmartResolver.GetInstance<ILinkedItemModelInspector> ();
				linkedItemModelInspector.Items = linkedItemSmartWarning.items;
				linkedItemModelInspector.Title = linkedItemSmartWarning.message;
				linkedItemModelInspector.Subtitle = linkedItemSmartWarning.description;
				this.outcome = ActionHandlerOutcome.LinkedItemWarning;
			}else
				base.ReportWarning(smartWarning);
		}
	}
}
