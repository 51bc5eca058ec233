using Android.Content;
using Android.Views;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public interface IAndroidAddSampleView : IAddSampleView, IDotsMenuDelegate
    {
        /// <summary>
        /// Initializes the specified root.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="root">The root.</param>
        void Initialize(Context context, ViewGroup root);
    }
}
