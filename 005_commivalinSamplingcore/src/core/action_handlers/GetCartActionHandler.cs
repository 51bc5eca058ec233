/*
 * Fetches a cart by its scanned barcode through the cart service agent and stores it in the shared
 * weight-signature inspector. The callback also clears the scanned item, unattached barcode and
 * chosen signature, so the cart flow starts with no item selected. Initialize must run before
 * ExecuteAsync so that the barcode and inspector are set. The outcome becomes success only inside
 * the callback; otherwise ExecuteAsync returns whatever the base execution left in the field.
 */
using System.Threading.Tasks;
using com.mivalin.devices.api;
using Shared;
using MivaLin.ServiceAgent;

namespace com.mivalin.Sampling.core
{
	public class GetCartActionHandler : ActionHandlerBase, IGetCartActionHandler
	{
		private SmartBarcode cartBarcode;
		private IWeightSignatureListModelInspector weightSignatureListModelInspector;
		
		public void Initialize(SmartBarcode cartBarcode)
		{
			this.cartBarcode = cartBarcode;
			weightSignatureListModelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
		}
		
		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			IGetCartServiceAgent serviceAgent = SmartResolver.GetInstance<IGetCartServiceAgent>();
			serviceAgent.Initialize(cartBarcode, callback);
			// The agent invokes callback with the fetched cart; the method then returns the
			// outcome field that the callback or the base class set.
			await base.ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void callback(Cart cart)
		{
			weightSignatureListModelInspector.scannedCart = cart;
			IWeightSignatureListModelInspector signatureListModelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
			// Clears the item selection from the scan flow now that a cart is the current subject.
			signatureListModelInspector.scannedItemWeightSignature = null;
			signatureListModelInspector.unattachedSampleBarcode = null;
			signatureListModelInspector.chosenItemWeightSignature = null;
			this.generateOutcome();
		}

		private void generateOutcome()
		{
			this.outcome = ActionHandlerOutcome.success;
		}
	}
}
