/*
 * Validation state for cart verification. Order reads and writes straight through to the
 * transaction lifecycle manager, while CartsValidated counts the carts already verified. The
 * manager is resolved once, when the instance is created.
 */
using System;
using MvvmCross.ViewModels;
using Shared.MivaLin.Model;

namespace Shared
{
    public class OrderValidateModelInspector : MvxNotifyPropertyChanged, IOrderValidateModelInspector
    {
        private int _cartsValidated;
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        public SmartOrder Order
        {
            get { return transactionLifecycleManager.GetSmartOrder(); }
            set
            {
                transactionLifecycleManager.SetSmartOrder(value);
                RaisePropertyChanged(() => Order);
            }
        }

        public int CartsValidated
        {
            get { return _cartsValidated; }
            set
            {
                // Values at or above the order's cart count are dropped silently, so the count
                // stays below carts.Count. With three carts, setting 3 keeps the old value, and an
                // order with no carts accepts no value at all.
                if (value >= transactionLifecycleManager.GetSmartOrder().carts.Count)
                    return;

                _cartsValidated = value;
                RaisePropertyChanged(() => CartsValidated);
            }
        }
    }
}
