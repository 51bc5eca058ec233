/*
 * Shows the payment options of the active order's store together with the order's total price.
 * When only one option exists, it skips the choice and hands that option straight to the payment
 * options manager. OnViewCreate fills both values from the smart order, and the menu uses the
 * checkout components.
 */
using MvvmCross.Commands;
using Shared.MivaLin.Model;
using System;
using System.Collections.Generic;

namespace Shared
{
    public class PaymentOptionsViewModel : MenuViewModel
    {
        protected List<PaymentOption> _paymentOptions = new List<PaymentOption>();
        private double _price;

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            SmartOrder smartOrder = GetSmartOrder();
            PaymentOptions = smartOrder.store.paymentOptions;
            _price = smartOrder.totalPrice;
        }

        public List<PaymentOption> PaymentOptions
        {
            get { return _paymentOptions; }
            set
            {
                _paymentOptions = value;
                // With exactly one option, the selection runs at once and no change notification
                // is raised. Zero or several options are published to the view instead.
                if (_paymentOptions.Count == 1)
                {
                    PaymentOption option = PaymentOptions[0];
                    PaymentSelectedCommand.Execute(option);
                }
                else
                {
                    RaisePropertyChanged(() => PaymentOptions);
                }
            }
        }

        public string Price
        {
            // Rounded to two decimals and formatted with the current culture. The setter also
            // parses with the current culture, so non-numeric text makes Double.Parse throw.
            get { return Math.Round(_price, 2).ToString() ?? ""; }
            set
            {
                _price = Double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        public virtual IMvxCommand PaymentSelectedCommand
        {
            get
            {
                // A new command is created on each read, and it resolves IPaymentOptionsManager
                // only when executed.
                return new MvxCommand<PaymentOption>(payment =>
                {
                    SmartResolver.GetInstance<IPaymentOptionsManager>().HandlePaymentOption(payment);
                });
            }
        }
        public override List<MenuComponent> getMenuComponents()
        {
            return checkoutComponets;
        }
    }
}
