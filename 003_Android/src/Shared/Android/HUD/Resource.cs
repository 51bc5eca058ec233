namespace com.mivalin.android.sdk.core
{
    /// <summary>
    ///  Resource File of the HUD library: the app's resources, with the same values
    ///  (its nested Id, Layout, ... classes are those of com.mivalin.android.core.Resource).
    /// </summary>
    public partial class Resource : global::com.mivalin.android.core.Resource
    {
    }
}
