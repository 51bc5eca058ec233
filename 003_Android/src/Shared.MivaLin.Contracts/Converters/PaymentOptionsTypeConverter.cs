/*
 * Translates payment option types between the contract and model enums, member by member with
 * matching names. Nine named types map across in each direction. Anything else, including
 * ClientUnknown itself and any undefined numeric value, falls to the default and becomes
 * ClientUnknown on the other side. A round trip therefore keeps each of the nine types and turns
 * every other value into ClientUnknown.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class PaymentOptionsTypeConverter
    {
        public PaymentOptionsType Convert(PaymentOptionsTypeContract paymentOptionsTypeContract)
        {
            // Cases are matched by name, not by numeric value, so the two enums may number their
            // members differently.
            switch (paymentOptionsTypeContract)
            {
                case PaymentOptionsTypeContract.CreditCard:
                    return PaymentOptionsType.CreditCard;
                case PaymentOptionsTypeContract.Cashier:
                    return PaymentOptionsType.Cashier;
                case PaymentOptionsTypeContract.AliPay:
                    return PaymentOptionsType.AliPay;
                case PaymentOptionsTypeContract.WeChat:
                    return PaymentOptionsType.WeChat;
                case PaymentOptionsTypeContract.ICBC:
                    return PaymentOptionsType.ICBC;
                case PaymentOptionsTypeContract.DigitalWallet:
                    return PaymentOptionsType.DigitalWallet;
                case PaymentOptionsTypeContract.OTH:
                    return PaymentOptionsType.OTH;
                case PaymentOptionsTypeContract.PaymentTower:
                    return PaymentOptionsType.PaymentTower;
                case PaymentOptionsTypeContract.Etisalat:
                    return PaymentOptionsType.Etisalat;
                // A contract value with no case here becomes ClientUnknown rather than throwing,
                // for example a value cast from an integer outside the named members.
                default:
                    return PaymentOptionsType.ClientUnknown;
            }
        }

        public PaymentOptionsTypeContract Convert(PaymentOptionsType paymentOptionsType)
        {
            // Adding a member to either enum needs a case in both methods; otherwise it maps to
            // ClientUnknown.
            switch (paymentOptionsType)
            {
                case PaymentOptionsType.CreditCard:
                    return PaymentOptionsTypeContract.CreditCard;
                case PaymentOptionsType.Cashier:
                    return PaymentOptionsTypeContract.Cashier;
                case PaymentOptionsType.AliPay:
                    return PaymentOptionsTypeContract.AliPay;
                case PaymentOptionsType.WeChat:
                    return PaymentOptionsTypeContract.WeChat;
                case PaymentOptionsType.ICBC:
                    return PaymentOptionsTypeContract.ICBC;
                case PaymentOptionsType.DigitalWallet:
                    return PaymentOptionsTypeContract.DigitalWallet;
                case PaymentOptionsType.OTH:
                    return PaymentOptionsTypeContract.OTH;
                case PaymentOptionsType.PaymentTower:
                    return PaymentOptionsTypeContract.PaymentTower;
                case PaymentOptionsType.Etisalat:
                    return PaymentOptionsTypeContract.Etisalat;
                // The same rule holds in reverse: a model value without a case, ClientUnknown
                // included, maps to the contract's ClientUnknown.
                default:
                    return PaymentOptionsTypeContract.ClientUnknown;
            }
        }
    }

}
