/*
 * Drives the gift card validation screen. On start it resolves the scanner manager and the gift
 * card model inspector, then fills in the order totals. A manager approval barcode is handled
 * separately; any other scan goes, as the activation code, with the inspector's stored barcode to
 * the add-scanned-item action handler. Its callback either returns to the cart, shows an offline
 * alert, or resumes scanning. Returning goes through the item error flow when the inspector marks
 * an offline item, removing the matching error entry only after success.
 */
using Android.Content.Res;
using com.mivalin.devices.api;
using Shared.MivaLin.Model;
using Shared.MivaLin.Tools;
using System;
using System.Collections.Generic;
using Exception = System.Exception;

namespace Shared
{
    public class GiftCardValidationViewModel : MenuViewModel
    {
        IScannerManager scannerManager;
        IGiftCardValidationModelInspector giftCardModelInspector;
        /// <summary>
        /// Set on a successful validation, and read by navigateAsOfflineItem to decide whether to
        /// drop the error entry.
        /// </summary>
        bool actionHandlerSuccess;

        private double _price;
        private double _totalGrossPrice;
        private double _totalReductionPrice;

        public override int ItemsCount
        {
            get => base.ItemsCount;
            set
            {
                base.ItemsCount = value;
                RaisePropertyChanged(() => ItemsCount);
            }
        }

        public string Price
        {
            // Rounds to two decimals before formatting, so 12.3456 shows as "12.35"; the setter
            // throws a FormatException on non-numeric text.
            get => Math.Round(_price, 2).ToString();
            set
            {
                this._price = double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        public string TotalGrossPrice
        {
            get => Math.Round(_totalGrossPrice, 2).ToString();
            set
            {
                this._totalGrossPrice = double.Parse(value);
                RaisePropertyChanged(() => TotalGrossPrice);
            }
        }

        public double TotalReductionPrice
        {
            get => _totalReductionPrice;
            set
            {
                this._totalReductionPrice = value;
                RaisePropertyChanged(() => TotalReductionPrice);
            }
        }

        private string _instructionsTitle;

        public string InstructionsTitle
        {
            get { return _instructionsTitle; }
            set
            {
                this._instructionsTitle = value;
                RaisePropertyChanged(() => InstructionsTitle);
            }
        }

        public void updateView()
        {
            // Skips the refresh when the app user is not active.
            if (!CheckAppUserIsActive("GiftCardValidationViewModel"))
                return;

            InvokeOnMainThread(() =>
            {
                // Backing fields are set directly and one RaiseAllPropertiesChanged follows, all
                // on the main thread.
                var order = GetSmartOrder();

                _price = order.totalPrice;
                _totalGrossPrice = order.totalGrossPrice;
                _totalReductionPrice = order.totalDiscount;
                _orderId = order.id.ToString();
                _count = order.totalItems;

                RaiseAllPropertiesChanged();
            });

        }

        public override void OnViewStart()
        {
            base.OnViewStart();
            scannerManager = SmartResolver.GetInstance<IScannerManager>();
            InstructionsTitle = "giftCardInstructionsTitle";
            giftCardModelInspector = SmartResolver.GetInstance<IGiftCardValidationModelInspector>();

            // Runs only after the inspector is resolved, with the title already set to the
            // instructions key.
            updateView();
        }

        public override List<MenuComponent> getMenuComponents()
        {
            List<MenuComponent> components = orderExistsComponents;
            components.Add(MenuComponent.ScannerHandsFree);
            return components;
        }

        public void didScanBarcode(object sender, BarcodeEntryParameters parameters)
        {
            var barcode = parameters.barcode;
            // Manager approval barcodes are diverted before the title changes or the HUD shows.
            if (SmartResolver.GetInstance<IBarcodeDataPattern>().GetDataPattern(barcode) == DataPatternType.ManagerApproval)
            {
                handleManagerApprovalBarcode(barcode);
                return;
            }

            InstructionsTitle = "giftCardProcessingTitle";
            HUD.Instance.Show(LanguageUtils.LocalizedString("processing") + "...");
            ExecuteValidateGiftCardActionHandler(parameters.barcode);
        }

        private void ExecuteValidateGiftCardActionHandler(SmartBarcode activationCode)
        {
            IAddScannedItemActionHandler action = SmartResolver.GetInstance<IAddScannedItemActionHandler>();
            // Adds the barcode stored in the inspector with quantity 1 and passes the scanned code
            // as activation data, so the inspector's barcode must be set before this screen.
            action.Initialize(GetSmartOrder().id, giftCardModelInspector.barcode
                , new BarcodeEntryMethod(), 1, null, null, null, activationCode.Data);
            ExecuteActionHandlerAsync(action, false, giftCardValidationCallback);
        }

        private void giftCardValidationCallback(ActionHandlerOutcome outcome)
        {
            // Hidden first, whatever the outcome.
            HUD.Instance.Hide();

            if (outcome == ActionHandlerOutcome.Success)
            {
                actionHandlerSuccess = true;
                // Starts basket calculation and then navigates immediately.
                executeBasketCalculationActionHandler();
                navigateBackToCart();
            }
            else if (outcome == ActionHandlerOutcome.GiftCardActivationOffline)
            {
                // Shows error 701 and passes navigateBackToCart as the alert's action.
                SmartPopup.Instance.Alert(new SmartException(701), null, navigateBackToCart);
            }
            else
            {
                // Any other outcome resumes the scanner and restores the instructions title so
                // another code can be scanned.
                scannerManager.Resume();
                InstructionsTitle = "giftCardInstructionsTitle";
            }
        }

        public void navigateBackToCart()
        {
            // Offline items return through the item error flow; otherwise the inspector is cleared
            // and the main screen opens.
            if (giftCardModelInspector.offlineItem)
                navigateAsOfflineItem();
            else
            {
                giftCardModelInspector.Clear();
                SmartNavigator.Instance.Navigate<MainViewModel>();
            }
        }

        private void navigateAsOfflineItem()
        {
            var modelInspector = SmartResolver.GetInstance<IOnlineItemErrorsMobelInspector>();

            if (actionHandlerSuccess)
            {
                // Only the first entry whose barcode equals the inspector's barcode is removed.
                // The break is needed because changing a List while a foreach enumerates it throws
                // on the next step.
                foreach (OnlineItemErrorDto item in modelInspector.container.onlineItemErrorDtos)
                {
                    if (item.barcode.Equals(giftCardModelInspector.barcode))
                    {
                        modelInspector.container.onlineItemErrorDtos.Remove(item);
                        break;
                    }
                }
            }

            // Cleared before handing control to the error navigator.
            giftCardModelInspector.Clear();
            new OnlineItemErrorNavigator().navigateAfterHandlingItemFinished();
        }
    }
}
