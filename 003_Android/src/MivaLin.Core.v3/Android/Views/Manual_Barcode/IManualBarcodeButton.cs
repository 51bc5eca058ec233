/*
 * A UI button contract: it is initialized with show, dismiss and barcode-confirm callbacks plus
 * department item actions, and it can be removed.
 */
using System;
using com.mivalin.devices.api;

namespace Shared
{
    public interface IManualBarcodeButton
    {
        void Initialize(Action onShow, Action<bool> onDismiss, Action<SmartBarcode> onConfirm, DepartmentItemAction departmentItemActions);

        void Remove();
    }
}
