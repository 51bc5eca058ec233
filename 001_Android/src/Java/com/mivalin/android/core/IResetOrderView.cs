/*
 * Shows a reset-order view for a SmartException; the completion handler receives a bool result.
 */
using System;
using Shared;

namespace com.mivalin.android.core
{
    public interface IResetOrderView
    {
        void Show(SmartException exception, string messageParam, Action<bool> completionHandler, bool shouldHideCancel);
    }
}
