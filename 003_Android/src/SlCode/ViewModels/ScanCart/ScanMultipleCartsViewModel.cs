/*
 * Drives the screen where carts are scanned and attached to the current order; each scan goes
 * through the base class with the Add action. After a scan, navigate rebuilds the cart rows on the
 * main thread and resumes the scanner. reloadCarts writes rows and layout flags into the
 * IMultipleCartsModelInspector resolved in OnViewCreate, so OnViewCreate must run before
 * OnViewStart or any refresh. Removing one cart or all carts asks for confirmation, runs an
 * IRemoveCartActionhandler and then refreshes the view. Going forward, and going back with an
 * existing order, are blocked by an alert when the order has no carts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using com.mivalin.devices.api;
using Shared.MivaLin.Model;

namespace Shared
{
    public class ScanMultipleCartsViewModel : ScanCartBaseViewModel, IRemoveCart
    {

        /// <summary>
        /// Null until OnViewCreate assigns it; reloadCarts writes into it.
        /// </summary>
        public IMultipleCartsModelInspector multipleCartsModelInspector { get; private set; }

        public string RemoveCartText { get; private set; }

        public string RemoveAllCartsText { get; private set; }

        public string ScanMultipleCartTitleKey { get; private set; }

        /// <summary>
        /// True unless edit mode is on and the order has at least one cart; set in reloadCarts.
        /// </summary>
        public bool shouldHideRemoveaAllCartsbutton { get; private set; }

        /// <summary>
        /// updateView writes this field directly, bypassing the setter's notification, and relies
        /// on RaiseAllPropertiesChanged afterwards.
        /// </summary>
        public bool _showCartsButtons;

        public bool ShowNavigationButtons
        {
            get { return _showCartsButtons; }
            set
            {
                this._showCartsButtons = value;
                this.RaisePropertyChanged(() => this.ShowNavigationButtons);
            }
        }

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            multipleCartsModelInspector = SmartResolver.GetInstance<IMultipleCartsModelInspector>();
            // Called for its side effect of setting ScanMultipleCartTitleKey; the returned key is
            // discarded here.
            getScanInstructionText();
        }

        public override void OnViewStart()
        {
            base.OnViewStart();
            updateView();
        }

        private void updateView()
        {
            // Rows, texts and flags are all updated on the main thread before one notification for
            // every property.
            InvokeOnMainThread(() =>
            {
                reloadCarts();
                // With a null order or null cart list the lifted comparison null > 0 is false, so
                // the buttons are hidden.
                _showCartsButtons = GetSmartOrder()?.carts?.Count > 0;
                RemoveCartText = getRemoveCartText();
                RemoveAllCartsText = LanguageUtils.LocalizedString("scan_multiple_view_remove_all_carts");
                RaiseAllPropertiesChanged();
            });
        }

        private void reloadCarts()
        {
            List<MultipleCartsRow> rows = new List<MultipleCartsRow>();
            var cartTypesConf = SmartResolver.GetInstance<ICartTypesConfiguration>();
            SmartOrder smartOrder = GetSmartOrder();
            var cartCount = smartOrder == null ? 0 : smartOrder.carts.Count;
            // Example: edit mode with 2 carts gives false (button shown); outside edit mode, or
            // with 0 carts, it gives true.
            shouldHideRemoveaAllCartsbutton = !isEditMode || !(cartCount > 0);
            bool isFullRow;
            // With carts there is one row per cart, all sharing the order's cart-type icon;
            // without carts there is one placeholder row per supported cart type.
            if (cartCount > 0)
            {
                isFullRow = true;
                // Only the first returned resource key is used, prefixed with "ic_" to form the
                // icon name.
                var icon = "ic_" + cartTypesConf.getScanInstructionResourceCartType(smartOrder)[0];
                for (int i = 0; i < cartCount; i++)
                {
                    var id = smartOrder != null ? smartOrder.carts[i].id.ToString() : null;
                    rows.Add(new MultipleCartsRow(icon, false, false, true, false, id));
                }
            }
            else
            {
                var supportedCartTypes = cartTypesConf.SupportedCartTypes;
                // Example: one supported type gives a single full row; three types give three rows
                // that are not full.
                isFullRow = supportedCartTypes.Count == 1;
                foreach (var cartType in supportedCartTypes)
                {
                    var icon = "ic_" + cartTypesConf.getScanInstructionResourceCartType(cartType)[0];
                    rows.Add(new MultipleCartsRow(icon, false, false, false, true, ""));
                }
            }
            multipleCartsModelInspector.IsFullRow = isFullRow;
            multipleCartsModelInspector.Carts = rows;
            // Example: no carts and one supported type gives false; no carts and two supported
            // types gives true.
            multipleCartsModelInspector.HasCarts = cartCount > 0 || !isFullRow;
        }

        public void GoRemoveCart()
        {
            SmartNavigator.Instance.Navigate<RemoveCartViewModel>(null);
        }

        public void moveForeward()
        {
            // A missing order or cart list counts as having no carts.
            if (GetSmartOrder()?.carts?.Count > 0)
            {
                // Admins and supervisors take the operator navigation instead of the active-order
                // path.
                if (GetUserLifecycleManager().IsAdmin() || GetUserLifecycleManager().IsSupervisor())
                {
                    SmartResolver.GetInstance<IAdminNavigatior>().NavigateAsOperator();
                }
                else
                {
                    SmartResolver.GetInstance<ILocalizationUtil>().NavigateWithActiveOrder(false, ExecuteActionHandlerAsync);
                }
            }
            else
            {
                ShowNoCartsException();
            }
        }

        public bool GoBack()
        {
            // Only an existing order with zero carts blocks leaving and returns false; with no
            // order at all, sign-in completes and true is returned.
            if (GetSmartOrder() != null && GetSmartOrder().carts.Count == 0)
            {
                ShowNoCartsException();
                return false;
            }
            else
            {
                SmartResolver.GetInstance<ILocalizationUtil>().SignInCompleted(ExecuteActionHandlerAsync);
                return true;
            }
        }

        /// <summary>
        /// The two branches differ only in the edit-mode exception type; the scanner resumes once
        /// the alert is dismissed.
        /// </summary>
        private void ShowNoCartsException()
        {
            if (isEditMode)
            {
                SmartPopup.Instance.Alert(new OrderWithoutCartEditModeSmartException(), null, () =>
                {
                    SmartResolver.GetInstance<IScannerManager>().Resume(false);
                });
            }
            else
            {
                SmartPopup.Instance.Alert(new OrderWithoutCartSmartException(), null, () =>
                {
                    SmartResolver.GetInstance<IScannerManager>().Resume(false);
                });
            }
        }

        public override List<MenuComponent> getMenuComponents()
        {
            List<MenuComponent> components;
            if (isEditMode)
            {
                components = editModeComponents;
            }
            else
            {
                components = GetSmartOrder() == null ? noOrderComponents : orderExistsComponents;
            }
            components.Add(MenuComponent.ScannerHandsFree);
            return components;
        }

        /// <summary>
        /// Acts only after an offline operation, rerunning the order lookup and then refreshing the
        /// view; otherwise it does nothing.
        /// </summary>
        protected override void cartAlreadyScanned()
        {
            if (lastOperationOffline)
            {
                ExecuteOrderlookupActionHandler(() =>
                {
                    updateView();
                });
                return;
            }

        }

        protected override void executeCartAction(SmartBarcode barcode)
        {
            didScanCart(barcode, ScanCartAction.Add);
        }

        protected override void navigate()
        {
            updateView();
            resumeScanner();
        }

        /// <summary>
        /// The chosen key is both stored in ScanMultipleCartTitleKey and returned.
        /// </summary>
        public string getScanInstructionText()
        {
            var editMode = SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode;
            return ScanMultipleCartTitleKey = editMode
                            ? "scanMultipleCartEditModeTitle"
                            : "scan_multiple_view_code";
        }

        private string getRemoveCartText()
        {
            string configKey = "scan_multiple_view_remove_code";
            return SmartResolver.GetInstance<ICartTypesConfiguration>().GetScanInstructionText(GetSmartOrder(), configKey);
        }

        public override string getInstructionDrawableName()
        {
            ICartTypesConfiguration cartTypesConf = SmartResolver.GetInstance<ICartTypesConfiguration>();
            // With a null order, ?.Count is null and null == 0 is false, so the method falls
            // through to the lookup below.
            if (GetSmartOrder()?.carts?.Count == 0
                && cartTypesConf.SupportedCartTypes.Count > 1)
            {
                return "";
            }
            var cartTypeKey = cartTypesConf.getScanInstructionResourceCartType(GetSmartOrder());
            // If the lookup returns null, the interpolated null is empty and the name becomes
            // "scan_multiple_view__icon".
            return $"scan_multiple_view_{cartTypeKey?.FirstOrDefault()}_icon";
        }

        public void removeCart(long cartId, long orderId, Action completionHandler)
        {
            showRemoveCartPopup(cartId, orderId, completionHandler);
        }

        public void removeAllCarts()
        {
            // Requires an order; its id is captured before the popup so the callback uses the
            // order that was current when the popup opened.
            var orderId = GetSmartOrder().id;
            var removeAllExceptionPopup = new RemoveAllCartsException();
            SmartPopup.Instance.Confirm(removeAllExceptionPopup, null, (confirm) =>
            {
                if (confirm)
                {
                    var actionHandler = SmartResolver.GetInstance<IRemoveCartActionhandler>();
                    actionHandler.Initialize(orderId, true);
                    ExecuteActionHandlerAsync(actionHandler, true, (outcome) =>
                    {
                        updateView();
                    });
                }
            });
            // Here the scanner resumes as soon as the popup is shown, not after the answer.
            SmartResolver.GetInstance<IScannerManager>().Resume(false);
        }

        private void showRemoveCartPopup(long cartId, long orderId, Action completionHandler)
        {
            var removeCartPopup = new RemoveCartSmartException();
            SmartPopup.Instance.Confirm(removeCartPopup, cartId + "", (confirm) =>
            {
                if (confirm)
                {
                    var actionHandler = SmartResolver.GetInstance<IRemoveCartActionhandler>();
                    actionHandler.Initialize(cartId, orderId);
                    ExecuteActionHandlerAsync(actionHandler, true, (outcome) =>
                    {
                        // The caller's handler runs only after a confirmed removal finishes, and
                        // it runs before the view refresh.
                        completionHandler.Invoke();
                        updateView();
                    });
                }
                // Runs whether or not removal was confirmed, without waiting for the async removal
                // to finish.
                SmartResolver.GetInstance<IScannerManager>().Resume(false);
            });
        }

    }
}
