// Stands in for MvvmCross.ViewModels.IMvxAppStart: shows the first view model when the app is launched.
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    public interface IMvxAppStart
    {
        void Start(object hint = null);
        Task StartAsync(object hint = null);
        bool IsStarted { get; }
        void ResetStart();
    }
}
