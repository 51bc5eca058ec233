/*
 * Delegate that sets up a general item row, with Initilize overloads for a ScannedItem, a
 * LinkedItem warning and an ItemWeightSignatureHeader. The overload is chosen by the static type
 * of the second argument.
 */
using Shared;

namespace com.mivalin.android.core.sdk
{
    public interface IItemRowInfoExtenderGeneralViewDelegate
    {
        public void Initilize(IItemInfoExtenderRow row, ScannedItem scannedItem);
        public void Initilize(IItemInfoExtenderRow row, LinkedItem itemWarning);
        public void Initilize(IItemInfoExtenderRow row, ItemWeightSignatureHeader weightSignature);

    }
}
