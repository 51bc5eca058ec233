// Stands in for MvvmCross.ViewModels.MvxNotifyPropertyChanged: INotifyPropertyChanged whose events are raised
// on the UI thread, with handler exceptions masked.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Base;

namespace MvvmCross.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : MvxMainThreadDispatchingObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This stub always answers true unless a subclass overrides it, so the masked, same-thread
        /// branch below is reached only through an override; MvvmCross instead reads a per-object
        /// setting that can be changed at run time.
        /// </summary>
        public virtual bool ShouldAlwaysRaiseInpcOnUserInterfaceThread() => true;

        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            return RaisePropertyChanged(GetPropertyName(property));
        }

        public virtual Task RaisePropertyChanged([CallerMemberName] string whichProperty = "")
        {
            return RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));
        }

        public virtual Task RaiseAllPropertiesChanged()
        {
            return RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));
        }

        public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            void raise()
            {
                PropertyChanged?.Invoke(this, changedArgs);
            }

            if (ShouldAlwaysRaiseInpcOnUserInterfaceThread())
                return InvokeOnMainThreadAsync(raise);

            try
            {
                raise();
            }
            catch (Exception e)
            {
                MvxTrace.Warn(e, "Exception masked in PropertyChanged of " + changedArgs.PropertyName);
            }
            return Task.CompletedTask;
        }

        private static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            Expression body = property.Body;
            while (body is UnaryExpression unary)
                body = unary.Operand;
            if (body is MemberExpression member)
                return member.Member.Name;
            throw new ArgumentException("Expression is not a property access: " + property, nameof(property));
        }
    }
}
