// Stands in for MvvmCross's static Mvx entry point: the process-wide IoC container.
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        // Null until MvxIoCProvider.Initialize() has run.
        public static IMvxIoCProvider IoCProvider => MvxIoCProvider.Instance;
    }
}
