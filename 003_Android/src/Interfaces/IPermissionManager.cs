/*
 * Asks for a permission when needed and reports whether it is held; both methods return a Boolean.
 */
using System;

namespace com.mivalin.android.core.sdk
{
    public interface IPermissionManager
    {
        Boolean AskPermissionIfNeeded();

        Boolean HasPermission();
    }
}
