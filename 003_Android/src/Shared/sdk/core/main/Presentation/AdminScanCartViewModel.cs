/*
 * Admin screen that waits for a cart scan. On view creation it loads the cart type keys used for
 * scan instructions. A scanned cart's barcode data is stored on the order list inspector, and the
 * screen then navigates to the admin order list.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.api;

namespace Shared
{
    public class AdminScanCartViewModel : AdminMenuViewModel
    {
        private static readonly string resourcePrefix = "scan_cart_view";
        public String[] cartTypeKey { get; private set; }

        public override void OnViewCreate()
        {
            base.OnViewCreate();

            cartTypeKey = getScanInstructionCartType();
        }

        public void DidScanCart(SmartBarcode barcode)
        {
            // The barcode is stored on the shared inspector before navigation starts.
            SmartResolver.GetInstance<IOrderListModelInspector>().cartBarcode = barcode.Data;

            SmartNavigator.Instance.Navigate<AdminOrderListViewModel>();
        }

        /// <summary>
        /// Takes adminComponents from the base class and appends the hands-free scanner entry to
        /// it.
        /// </summary>
        public override List<MenuComponent> getMenuComponents()
        {
            List<MenuComponent> components = adminComponents;
            components.Add(MenuComponent.ScannerHandsFree);
            return components;
        }

        public string[] getScanInstructionCartType()
        {
            // The null is cast to SmartOrder so the call resolves to that overload.
            return SmartResolver.GetInstance<ICartTypesConfiguration>().getScanInstructionResourceCartType((SmartOrder)null);
        }

        public String getInstructionDrawableName()
        {
            // Only the first cart type is used: a first entry "x" yields "scan_cart_view_x_icon".
            String[] cart = SmartResolver.GetInstance<ICartTypesConfiguration>().getScanInstructionResourceCartType((SmartOrder)null);
            return resourcePrefix + "_" + cart[0] + "_icon";
        }
    }
}
