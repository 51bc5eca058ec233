/*
 * Handles the remove-cart screen by passing each scanned cart barcode to the base scan flow with
 * the Remove action. When that flow calls navigate, a progress indicator shows for two seconds,
 * and then GoBack picks the next screen by whether the order still has carts. With carts it
 * continues with the active order; with none it returns to the multiple-carts scan screen.
 */
using System.Collections.Generic;
using Android.Content;
using System.Threading.Tasks;
using Android.Util;
using com.mivalin.devices.api;

namespace Shared
{
    public class RemoveCartViewModel : ScanCartBaseViewModel
    {

        protected override void executeCartAction(SmartBarcode barcode)
        {
            didScanCart(barcode, ScanCartAction.Remove);
        }

        protected override void navigate()
        {
            HUD.Instance.Show("");
            // The continuation runs on a thread-pool thread after 2000 ms, so GoBack is called
            // from there, not from the UI thread.
            Task.Delay(2000).ContinueWith((_) =>
            {
                HUD.Instance.Hide();
                GoBack();
            });
        }

        public void GoBack()
        {
            // GetSmartOrder is dereferenced without a null check, so this path requires an order
            // to exist.
            if (GetSmartOrder().carts.Count > 0)
            {
                SmartResolver.GetInstance<ILocalizationUtil>().NavigateWithActiveOrder(false, ExecuteActionHandlerAsync);
            }
            else
            {
                SmartNavigator.Instance.Navigate<ScanMultipleCartsViewModel>(null);
            }
        }

        public override string getInstructionDrawableName()
        {
            return null;
        }

        public override List<MenuComponent> getMenuComponents()
        {
            List<MenuComponent> components;
            if (SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode)
            {
                components = editModeComponents;
            }
            else
            {
                components = GetSmartOrder() == null ? noOrderComponents : orderExistsComponents;
            }
            // The hands-free entry is appended to whichever list was selected above.
            components.Add(MenuComponent.ScannerHandsFree);
            return components;
        }
    }
}
