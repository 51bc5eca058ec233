/*
 * Shows the totals of an order that needs attention during checkout, and tells the view whether a
 * weight intervention applies and which validation reason to show. updateView caches the order and
 * fills the backing fields on the main thread. The validation inspector is resolved when the view
 * starts, read for the reason and cleared before Retry and GoBack leave the screen.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Views;

namespace Shared {
    public class EwpsViewModel: BaseCheckoutViewModel {
        
        /// <summary>
        /// Null until updateView has run; containsWeightIntervention reads this cached copy, not a
        /// new one.
        /// </summary>
        SmartOrder order;
        private IOrderValidationModelInspector orderValidationModelInspector;
        private double _price;
        protected double _totalGrossPrice;
        protected double _totalReductionPrice;
        
        #region view lifecycle

        public override void OnViewStart () {
            base.OnViewStart ();
            orderValidationModelInspector = SmartResolver.GetInstance<IOrderValidationModelInspector> ();
            updateView ();
        }

        private void updateView () {
            if (!CheckAppUserIsActive ("EwpsViewModel"))
                return;

            InvokeOnMainThread (() => {
                order = GetSmartOrder ();
                _orderId = order.id.ToString ();
                _count = order.totalItems;
                _price = order.totalPrice;
                _totalGrossPrice = order.totalGrossPrice;
                _totalReductionPrice = order.totalDiscount;
                _totalItems = "Items: " + order.totalItems;
                RaiseAllPropertiesChanged ();
            });
        }
        #endregion

        #region presented properties

        public string Price {
            get {
                // Two-place rounding, formatted with the current culture; the setter parses the
                // same format and throws on text that is not a number.
                return Math.Round (_price, 2).ToString () ?? "";

            }
            set {
                _price = double.Parse(value);
                RaisePropertyChanged (() => Price);
            }
        }

        public string TotalGrossPrice {
            get {
                return Math.Round (_totalGrossPrice, 2).ToString () ?? "";

            }
            set {
                _totalGrossPrice = double.Parse (value);
                RaisePropertyChanged (() => TotalGrossPrice);
            }
        }
        
        public double TotalReductionPrice {
            get {
                return _totalReductionPrice;
            }
            set {
                _totalReductionPrice = value;
                RaisePropertyChanged (() => TotalReductionPrice);
            }
        }

        #endregion
        
        #region Shared Logic
        
        public override List<MenuComponent> getMenuComponents ()
        {
            return checkoutFailedComponnets;
        }
        
        /// <summary>
        /// True only when some intervention result is a NotificationInterventionResult whose
        /// message exactly matches the weight-missing text (case-sensitive); no order or no results
        /// gives false.
        /// </summary>
        public bool containsWeightIntervention() {
            var results = order?.interventionResults;
            if (results == null) return false;
            foreach (var result in results)
            {
                if (result is NotificationInterventionResult && result.message == "itemWeightMissing") { 
                    return true;
                }
            }
            return false;
        }
        
        public EwpsValidationReason getEwpsReason() {
            orderValidationModelInspector = SmartResolver.GetInstance<IOrderValidationModelInspector> ();
            // Resolved again here so the reason is available even if OnViewStart has not run; a
            // missing inspector or a null reason falls back to ApproachAttendant.
            var reason = orderValidationModelInspector?.getValidationReason() ?? EwpsValidationReason.ApproachAttendant;
            return reason;
        }
        
        #region tablesmart
        
        public void Retry() {
            // Once the inspector reports that attempts are exceeded, Retry does nothing; otherwise
            // the inspector is cleared before the order-pushed check.
            if (orderValidationModelInspector != null && orderValidationModelInspector.validationAttemptsExceeds) return;
            orderValidationModelInspector?.clear();
            new OrderRefresh ().CheckOrderPushed(ExecuteOrderlookupForOrderRefresh, () => {
                SmartResolver.GetInstance<ITransactionLifecycleManager>().SetScannedWaveBarcode(null);
                SmartResolver.GetInstance<IBaseCheckoutNavigator>().NavigateBack ();
            }, true);
        }
        
        public void GoBack() {
            // The inspector is cleared before leaving so its state does not carry over to the next
            // validation.
            orderValidationModelInspector?.clear();
            SmartResolver.GetInstance<ITransactionLifecycleManager> ().SetScannedWaveBarcode (null);
            SmartNavigator.Instance.Navigate<MainViewModel> ();
        }
        
        /// <summary>
        /// Unlike the variant in EwpsAndGuessViewModel, the callback has no default, but null is
        /// still allowed and skipped.
        /// </summary>
        public void RefreshOrder(Action callback) {
            new OrderRefresh ().CheckOrderPushed(ExecuteOrderlookupForOrderRefresh, () => {
                updateView();
                callback?.Invoke();
            }, false);
        }
        #endregion

        #endregion
        
    }
    
}
