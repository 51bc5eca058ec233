// Stands in for MvvmCross.Binding.BindingContext.MvxBindingContextOwnerExtensions, with the call forms the code
// uses: CreateBinding(), CreateBinding(target), the view-model-typed CreateBinding on views (so that an untyped
// To(vm => ...) knows its source type), the adapter form self.CreateBinding(owner, target), CreateBindingSet and
// ClearAllBindings, ClearBindings(target).
using MvvmCross.Views;

namespace MvvmCross.Binding.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescription<TTarget> CreateBinding<TTarget>(this TTarget self)
            where TTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescription<TTarget>(self, self);
        }

        public static MvxFluentBindingDescription<TTarget> CreateBinding<TTarget>(this IMvxBindingContextOwner self, TTarget target)
            where TTarget : class
        {
            return new MvxFluentBindingDescription<TTarget>(self, target);
        }

        public static MvxFluentBindingDescription<TTarget, TViewModel> CreateBinding<TTarget, TViewModel>(this IMvxView<TViewModel> self, TTarget target)
            where TTarget : class
        {
            return new MvxFluentBindingDescription<TTarget, TViewModel>(self, target);
        }

        public static MvxFluentBindingDescription<TTarget> CreateBinding<TTarget>(this TTarget self, IMvxBindingContextOwner owner, TTarget target)
            where TTarget : class
        {
            return new MvxFluentBindingDescription<TTarget>(owner, target);
        }

        public static MvxFluentBindingDescriptionSet<TOwningTarget, TSource> CreateBindingSet<TOwningTarget, TSource>(this TOwningTarget self)
            where TOwningTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TOwningTarget, TSource>(self);
        }

        public static void ClearAllBindings(this IMvxBindingContextOwner self)
        {
            self?.BindingContext?.ClearAllBindings();
        }

        public static void ClearBindings(this IMvxBindingContextOwner self, object target)
        {
            self?.BindingContext?.ClearBindings(target);
        }
    }
}
