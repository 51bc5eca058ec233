/*
 * Converts mobile payment connectivity details between contract and model, as one object or as a
 * list, in both directions. The two list overloads mirror each other: a null list in gives null
 * out; otherwise each element goes through the matching single-item overload, and null results are
 * left out with order kept. The single-item overloads copy site, rang, merchant id, HMAC key, 3-D
 * Secure and payment URLs and the 3DS minimum amount field by field.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class PaymentConnectivityDetailsConverter
    {
        public List<MobilePaymentConnectivityDetails> Convert(List<MobilePaymentConnectivityDetailsContract> paymentDetailsContracts)
        {
            if (paymentDetailsContracts == null)
                return null;

            var paymentDetails = new List<MobilePaymentConnectivityDetails>();
            foreach (var paymentDetailsContract in paymentDetailsContracts)
            {
                // Null elements convert to null and are skipped, so [d1, null, d2] yields two
                // items.
                var pd = Convert(paymentDetailsContract);
                if (pd != null)
                    paymentDetails.Add(pd);
            }
            return paymentDetails;
        }

        public List<MobilePaymentConnectivityDetailsContract> Convert(List<MobilePaymentConnectivityDetails> paymentDetailsList)
        {
            if (paymentDetailsList == null)
                return null;

            var paymentDetails = new List<MobilePaymentConnectivityDetailsContract>();
            foreach (var paymentDetail in paymentDetailsList)
            {
                var pd = Convert(paymentDetail);
                if (pd != null)
                    paymentDetails.Add(pd);
            }
            return paymentDetails;
        }

        public MobilePaymentConnectivityDetails Convert(MobilePaymentConnectivityDetailsContract paymentDetailsContract)
        {
            if (paymentDetailsContract == null)
                return null;

            // Fields are passed by position, so their order must match the model constructor's
            // parameters.
            return new MobilePaymentConnectivityDetails(paymentDetailsContract.site,
                paymentDetailsContract.rang, paymentDetailsContract.merchantId, paymentDetailsContract.hmacKey,
                paymentDetailsContract.dddSecureUrl, paymentDetailsContract.paymentUrl, paymentDetailsContract.minAmountFor3DS);
        }

        public MobilePaymentConnectivityDetailsContract Convert(MobilePaymentConnectivityDetails paymentDetails)
        {
            if (paymentDetails == null)
                return null;

            // In this direction the constructor also receives the model's id as its first
            // argument.
            return new MobilePaymentConnectivityDetailsContract(paymentDetails.id, paymentDetails.site,
                paymentDetails.rang, paymentDetails.merchantId, paymentDetails.hmacKey,
                paymentDetails.dddSecureUrl, paymentDetails.paymentUrl, paymentDetails.minAmountFor3DS);
        }
    }
}
