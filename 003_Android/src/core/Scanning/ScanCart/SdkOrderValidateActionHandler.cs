/*
 * Validates an order from a uuid, wave barcode, store code and cart code through the resolved
 * service agent. On success it stores the returned order and shopper in the transaction lifecycle
 * manager, where ShopperUtils and the navigators read them. Initialize must run before
 * ExecuteAsync.
 */
using MivaLin.ServiceAgent;
using System.Threading.Tasks;

namespace Shared
{
    public class SdkOrderValidateActionHandler : ActionHandlerBase, ISdkOrderValidateActionHandler
    {
        private string uuid;
        private string waveBarcode;
        private string storeCode;
        private string cartBarcode;

        public void Initialize(string uuid, string waveBarcode, string storeCode, string cartCode)
        {
            this.uuid = uuid;
            this.waveBarcode = waveBarcode;
            this.storeCode = storeCode;
            // The cartCode parameter is stored as cartBarcode.
            this.cartBarcode = cartCode;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            ISdkOrderValidateServiceAgnet SdkOrderValidateServiceAgnet = SmartResolver.GetInstance<ISdkOrderValidateServiceAgnet>();
            SdkOrderValidateServiceAgnet.Initialize(uuid, waveBarcode, storeCode, cartBarcode, successCallback);

            await ExecuteAsync(SdkOrderValidateServiceAgnet);
            return outcome;
        }

        /// <summary>
        /// Outcome becomes Success only from this callback. Both objects are stored before that.
        /// </summary>
        private void successCallback(SmartOrder smartOrder, Shopper shopper)
        {
            var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            transactionLifecycleManager.SetSmartOrder(smartOrder);
            transactionLifecycleManager.SetShopper(shopper);
            
            outcome = ActionHandlerOutcome.Success;            
        }
    }
}
