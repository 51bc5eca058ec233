/*
 * Converts payment options between contract and model in both directions, singly or as
 * collections. Each collection overload accepts any ICollection and returns a new List, calling
 * the single-item overload per element and skipping null results. A single option carries only its
 * type, which PaymentOptionsTypeConverter translates, with unrecognised types ending up as
 * ClientUnknown.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class PaymentOptionsConverter
    {
        /// <summary>
        /// Created once per PaymentOptionsConverter and shared by both directions.
        /// </summary>
        private PaymentOptionsTypeConverter paymentOptionsTypeConverter;

        public PaymentOptionsConverter()
        {
            paymentOptionsTypeConverter = new PaymentOptionsTypeConverter();
        }

        public List<PaymentOption> Convert(ICollection<PaymentOptionContract> paymentOptionContracts)
        {
            // A null collection returns null rather than an empty list; an empty collection
            // returns an empty list.
            if (paymentOptionContracts == null)
                return null;

            var paymentOptions = new List<PaymentOption>();
            foreach (var paymentOptionContract in paymentOptionContracts)
            {
                var paymentOption = Convert(paymentOptionContract);
                if (paymentOption != null)
                    paymentOptions.Add(paymentOption);
            }
            return paymentOptions;
        }

        public List<PaymentOptionContract> Convert(ICollection<PaymentOption> paymentOptions)
        {
            if (paymentOptions == null)
                return null;

            var paymentOptionContracts = new List<PaymentOptionContract>();
            foreach (var paymentOption in paymentOptions)
            {
                var paymentOptionContract = Convert(paymentOption);
                if (paymentOptionContract != null)
                    paymentOptionContracts.Add(paymentOptionContract);
            }
            return paymentOptionContracts;
        }

        public PaymentOption Convert(PaymentOptionContract paymentOptionContract)
        {
            // A null option yields null, which the collection overload drops.
            if (paymentOptionContract == null)
                return null;

            return new PaymentOption(paymentOptionsTypeConverter.Convert(paymentOptionContract.paymentOptionsType));
        }
        public PaymentOptionContract Convert(PaymentOption paymentOption)
        {
            if (paymentOption == null)
                return null;

            // Only paymentOptionsType is set; any other property of the contract keeps its
            // default.
            return new PaymentOptionContract
            {
                paymentOptionsType = paymentOptionsTypeConverter.Convert(paymentOption.paymentOptionsType)
            };
        }
    }
}
