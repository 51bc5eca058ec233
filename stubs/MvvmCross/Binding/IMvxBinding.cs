// Stands in for MvvmCross.Binding.IMvxBinding: one live binding that can be re-sourced and disposed.
using System;

namespace MvvmCross.Binding
{
    public interface IMvxBinding : IDisposable
    {
        void SetSource(object source);
    }
}
