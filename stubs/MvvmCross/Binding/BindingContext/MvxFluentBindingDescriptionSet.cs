// Stands in for MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet: collects descriptions whose
// source is TSource; Apply() applies all collected so far (each call again).
using System.Collections.Generic;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> : IMvxApplicable
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget owner;
        private readonly List<IMvxApplicable> descriptions = new List<IMvxApplicable>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner)
        {
            this.owner = owner;
        }

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(owner, childTarget);
            descriptions.Add(description);
            return description;
        }

        public MvxFluentBindingDescription<TOwningTarget, TSource> Bind()
        {
            return Bind(owner);
        }

        public void Apply()
        {
            foreach (var description in descriptions.ToArray())
                description.Apply();
        }
    }
}
