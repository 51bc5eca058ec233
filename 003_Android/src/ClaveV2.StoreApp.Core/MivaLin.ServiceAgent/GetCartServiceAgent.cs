/*
 * Looks up a cart on the server by its scanned barcode. Initialize keeps only the barcode's Data
 * and resolves the URL. Execute posts a ScanCartRequest. The callback converts the returned cart
 * contract and passes it to the stored callback.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using com.mivalin.devices.api;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
  public class GetCartServiceAgent : SmartResponseServiceAgentBase<CartServiceResponse>, IGetCartServiceAgent
  {
    string cartBarcode;
    Action<Cart> callbackAction;
    string url;

    public void Initialize(SmartBarcode cartBarcode, Action<Cart> callbackAction)
    {
      // Only the text is kept, so the barcode type plays no part in this lookup; cartBarcode
      // itself must be non-null.
      this.cartBarcode = cartBarcode.Data;
      this.callbackAction = callbackAction;
      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetCartFullURL();
    }

    public async Task Execute()
    {
      var scanCartRequest = new ScanCartRequest(cartBarcode);
      HttpClientParameters parameters = new HttpClientParameters(url, scanCartRequest);
      await GeneralAsyncLoad<CartServiceResponse>(parameters, callback);
    }

    void callback(CartServiceResponse response)
    {
      var converter = new CartConverter();
      var cart = converter.Convert(response.cart);
      callbackAction?.Invoke(cart);
    }
  }
}
