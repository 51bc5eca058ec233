// Stands in for MvvmCross.Platforms.Android.Binding.BindingContext.MvxAndroidBindingContext: the binding context
// an Activity owns (its data context is the Activity's view model).
using Android.Content;
using MvvmCross.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public class MvxAndroidBindingContext : MvxBindingContext
    {
        public MvxAndroidBindingContext(Context droidContext, IMvxBindingContextOwner owner, object dataContext = null) : base(dataContext)
        {
            DroidContext = droidContext;
            Owner = owner;
        }

        public Context DroidContext { get; }

        public IMvxBindingContextOwner Owner { get; }
    }
}
