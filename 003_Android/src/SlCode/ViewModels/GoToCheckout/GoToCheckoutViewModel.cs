/*
 * Drives the checkout screen that shows order totals and waits for a wave barcode scan. updateView
 * copies the active order's total, gross total, discount, item count and id into fields on the
 * main thread, then raises change notifications so the string properties re-read them. A scanned
 * barcode is either a manager approval, handled by the base class, or a wave barcode saved on the
 * transaction lifecycle manager before moving to cart verification. RefreshOrder re-checks the
 * order and redraws when the check completes.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Tools;

namespace Shared
{
    public class GoToCheckoutViewModel : MenuViewModel
    {
        private double _price;
        protected double _totalGrossPrice;
        protected double _totalReductionPrice;
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
        private SmartOrder order;

        public override void OnViewStart()
        {
            base.OnViewStart();
            this.updateView();
        }

        public void updateView()
        {
            // Nothing is copied when the active-user check fails, so the fields keep their
            // previous values.
            if (CheckAppUserIsActive(nameof(GoToCheckoutViewModel)))
            {
                InvokeOnMainThread(() =>
                {
                    this.order = GetSmartOrder();
                    this._price = this.order.totalPrice;
                    this._totalGrossPrice = this.order.totalGrossPrice;
                    this._totalReductionPrice = this.order.totalDiscount;
                    // _count and _orderId are inherited fields, set here with the order's item
                    // count and id text.
                    this._count = this.order.totalItems;
                    this._orderId = this.order.id.ToString();
                    // Raised after all fields are set, so bound views read one consistent
                    // snapshot.
                    this.RaiseAllPropertiesChanged();
                });
            }
        }

        public void didScanBarcode(BarcodeEntryParameters parameters)
        {
            var barcode = parameters.barcode;
            var barcodeDataPattern = SmartResolver.GetInstance<IBarcodeDataPattern>();

            // Only the manager-approval pattern is singled out; any other pattern is treated as a
            // wave barcode.
            if (barcodeDataPattern.GetDataPattern(barcode) == DataPatternType.ManagerApproval)
            {
                handleManagerApprovalBarcode(barcode);
            }
            else
            {
                //save barcode on Transaction Lifecycle and move forward
                SmartResolver.GetInstance<ITransactionLifecycleManager>().SetScannedWaveBarcode(barcode.Data);
                this.goToVerify();
            }

        }

        void goToVerify()
        {
            SmartNavigator.Instance.Navigate<VerifyCartViewModel>(null);
        }

        #region Properties

        public string Price
        {
            // Rounds to two decimals before converting, so 3.14159 shows as "3.14", while 2.0
            // shows as "2", not "2.00".
            get { return Math.Round(this._price, 2) + ""; }
            set
            {
                // double.Parse throws FormatException on text that is not a number.
                this._price = double.Parse(value);
                this.RaisePropertyChanged(() => this.Price);
            }
        }

        public string TotalGrossPrice
        {
            get { return Math.Round(this._totalGrossPrice, 2) + ""; }
            set
            {
                this._totalGrossPrice = double.Parse(value);
                this.RaisePropertyChanged(() => this.TotalGrossPrice);
            }
        }

        public double TotalReductionPrice
        {
            get { return this._totalReductionPrice; }
            set
            {
                this._totalReductionPrice = value;
                this.RaisePropertyChanged(() => this.TotalReductionPrice);
            }
        }

        public bool GetSplitBill()
        {
            // The split-bill flag lives on the lifecycle manager, not in this view model.
            return transactionLifecycleManager.SplitBill;
        }

        public void SetSplitBill(bool splitBill)
        {
            transactionLifecycleManager.SplitBill = splitBill;
        }
        #endregion

        public string getScanWaveDrawableName()
        {
            // Only the first returned key is used: ["a","b"] gives "checkout_view_a_icon", and a
            // null or empty result gives "checkout_view__icon".
            var cartTypeKey = SmartResolver.GetInstance<ICartTypesConfiguration>().getScanInstructionResourceCartType(GetSmartOrder());
            var name = "checkout_view_";
            if (cartTypeKey != null)
            {
                if (cartTypeKey.Length > 0)
                    name += cartTypeKey[0];
            }
            name += "_icon";
            return name;
        }

        public void RefreshOrder(Action callback)
        {
            OrderRefresh orderRefresh = new OrderRefresh();
            // The view is redrawn before the caller's callback runs, and a null callback is
            // skipped.
            orderRefresh.CheckOrderPushed(ExecuteOrderlookupForOrderRefresh, () =>
            {
                this.updateView();
                callback?.Invoke();
            },false);
        }

        public void GoBack()
        {
            SmartNavigator.Instance.Navigate<MainViewModel>(null);
        }

        public override List<MenuComponent> getMenuComponents()
        {
            List<MenuComponent> components = orderExistsComponents;
            // The hands-free scanner entry is added after the order-exists entries.
            components.Add(MenuComponent.ScannerHandsFree);
            return components;
        }
    }
}
