/*
 * Base for service agents whose responses carry an order. It adds a warning path that converts the
 * response's order and shopper into client models. A warning with code 203 is thrown as an
 * OrderSmartWarning holding the converted order and shopper, and every other warning goes to the
 * base class's handling.
 */
using System;
using System.Text;
using MivaLin.ServiceAgent;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;

namespace Shared.ServiceAgent
{
    public abstract class ChangeOrderServiceAgentBase<TResponseBase> : SmartResponseServiceAgentBase<TResponseBase> where TResponseBase : OrderResponse
    {

        protected Action<SmartOrder, Shopper> callbackAction;

        /// <summary>
        /// Each agent instance keeps its own converters.
        /// </summary>
        private SmartOrderConverter smartOrderConverter = new SmartOrderConverter();
        private ShopperConverter shopperConverter = new ShopperConverter();



        protected override bool ReportWarning(SmartWarning smartWarning, Action<TResponseBase> successCallback, TResponseBase response)
        {

            if (smartWarning.code == 203)
            {
                // Thrown instead of returned, so the base handling is skipped and the converted
                // order and shopper travel with the exception.
                throw createWarningFromResponse(smartWarning, successCallback, response);
            }

            return base.ReportWarning(smartWarning, successCallback, response);
        }


        protected SmartOrder convertSmartOrder(TResponseBase response)
        {
            return smartOrderConverter.Convert(response?.order, response.itemErrors);
        }

        protected Shopper convertShopper(TResponseBase response)
        {
            return shopperConverter.Convert(response?.order?.shopper);
        }

        protected SmartWarning createWarningFromResponse(SmartWarning smartWarning, Action<TResponseBase> successCallback, TResponseBase response)
        {
            // The shopper and the order are both taken from the same response before the warning
            // is built.
            Shopper shopper = convertShopper(response);
            SmartOrder smartOrder = convertSmartOrder(response);
            
            return new OrderSmartWarning(smartWarning, smartOrder, shopper);

        }
    }
}
