/*
 * Submits a shopping experience rating for an order. Initialize packs the star value and text into
 * a SmartOrderRateDto and builds a URL that contains the order id. Execute sends the DTO, and the
 * callback signals completion.
 */
using System;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Responses;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class ShoppingExperienceServiceAgent : ServiceAgentBase<object>, IShoppingExperienceServiceAgent, IServiceAgentBase
    {
        private SmartOrderRateDto rate;
        private Action successCallback;
        private string url;
        public void Initialize(double stars, string text, long orderId, Action successCallback)
        {
            // stars is copied into Rank with no range check here; for example, 4.5 stays 4.5.
            rate = new SmartOrderRateDto();
            rate.Rank = stars;
            rate.Text = text;
            this.successCallback = successCallback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetShoppingExperienceRatingFullURL(orderId);
        }
        public async Task Execute()
        {
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, rate);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }
        private void callback(object obj)
        {
            // The result object is ignored, and successCallback must be non-null because it is
            // invoked directly.
            successCallback.Invoke();
        }
    }
}
