// Stands in for MvvmCross.ViewModels.IMvxApplication.
namespace MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();
    }
}
