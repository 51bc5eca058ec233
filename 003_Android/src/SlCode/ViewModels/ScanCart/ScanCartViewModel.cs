/*
 * Backs the scan-cart screen, showing the active order's price and choosing the instruction icon
 * and menu entries. Scanned cart barcodes go to the base class as swap actions. After a successful
 * scan, admins and supervisors are sent down the operator path, and all other users are handed to
 * the localization utility along with the handler executor.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.api;

namespace Shared
{
    public class ScanCartViewModel : ScanCartBaseViewModel
    {
        private double _price;

        public override void OnViewStart()
        {
            base.OnViewStart();
            updateView();
        }

        public void updateView()
        {
            // Unlike the checkout screen, there is no active-user check, so this runs even without
            // an order.
            InvokeOnMainThread(() =>
            {
                var order = GetSmartOrder();
                if (order != null)
                {
                    // With no order, _orderId keeps whatever value it held before.
                    this._orderId = order.id.ToString();
                }
                // With no active order the price shows as "0".
                this._price = order == null ? 0 : order.totalPrice;
                RaiseAllPropertiesChanged();
            });
        }

        #region Properties

        public string Price
        {
            get { return Math.Round(this._price, 2) + ""; }
            set
            {
                this._price = double.Parse(value);
                this.RaisePropertyChanged(() => this.Price);
            }
        }

        #endregion

        protected override void executeCartAction(SmartBarcode barcode)
        {
            didScanCart(barcode, ScanCartAction.Swap);
        }

        protected override void navigate()
        {
            // Admin and supervisor roles are checked first and skip the localization step
            // entirely.
            if (GetUserLifecycleManager().IsAdmin() || GetUserLifecycleManager().IsSupervisor())
            {
                SmartResolver.GetInstance<IAdminNavigatior>().NavigateAsOperator();
            }
            else
            {
                SmartResolver.GetInstance<ILocalizationUtil>().DidScanCart(ExecuteActionHandlerAsync);
            }
        }

        public override string getInstructionDrawableName()
        {
            var cartTypeKey = SmartResolver.GetInstance<ICartTypesConfiguration>().getScanInstructionResourceCartType(GetSmartOrder());
            // Only exactly one cart type gives a type-specific icon; null, zero or several keys
            // all fall back to the multi-cart-types icon.
            if (cartTypeKey != null && cartTypeKey.Length == 1)
            {
                return "scan_cart_view_" + cartTypeKey[0] + "_icon";
            }
            return "scan_cart_view_multi_cart_types_icon";
        }

        private string getMoreThanOneCartText()
        {
            string configKey = "more_than_one_code";
            // The cast tells the compiler which parameter type the null argument is meant for.
            return SmartResolver.GetInstance<ICartTypesConfiguration>().GetScanInstructionText((SmartOrder)null, configKey);
        }

        public override List<MenuComponent> getMenuComponents()
        {
            List<MenuComponent> components;
            // Edit mode takes priority over whether an order exists.
            if (SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode)
            {
                components = editModeComponents;
            }
            else
            {
                if (GetSmartOrder() == null)
                {
                    components = noOrderComponents;
                }
                else
                {
                    components = GetSmartOrder() == null ? noOrderComponents : orderExistsComponents;
                    // Null carts count as zero, so the Cart entry is also removed when the list is
                    // missing.
                    if ((GetSmartOrder().carts?.Count ?? 0) == 0)
                    {
                        components.Remove(MenuComponent.Cart);
                    }
                }
            }

            // Hands-free scanner is added in all three branches.
            components.Add(MenuComponent.ScannerHandsFree);
            return components;
        }
    }
}
