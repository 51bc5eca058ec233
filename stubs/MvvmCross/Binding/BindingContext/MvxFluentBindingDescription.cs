// Stands in for MvvmCross's fluent binding descriptions: For(target property).To(source path).Apply().
// Apply() binds what For/To say at that moment, so one description can be applied more than once; it answers
// the binding it made (callers keep it in a variable), or null when nothing was bound.
using System;
using System.Linq.Expressions;
using MvvmCross.Binding;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxApplicable
    {
        void Apply();
    }

    public class MvxFluentBindingDescription<TTarget> : IMvxApplicable where TTarget : class
    {
        private readonly IMvxBindingContextOwner owner;
        private readonly TTarget target;
        private string targetPropertyName;
        private string sourcePath;

        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
        {
            this.owner = owner;
            this.target = target;
        }

        public MvxFluentBindingDescription<TTarget> For(Expression<Func<TTarget, object>> targetPropertyPath)
        {
            return For(MvxPropertyPath.FromExpression(targetPropertyPath));
        }

        public MvxFluentBindingDescription<TTarget> For(string targetPropertyName)
        {
            this.targetPropertyName = targetPropertyName;
            return this;
        }

        public MvxFluentBindingDescription<TTarget> To<TSource>(Expression<Func<TSource, object>> sourcePropertyPath)
        {
            return To(MvxPropertyPath.FromExpression(sourcePropertyPath));
        }

        public MvxFluentBindingDescription<TTarget> To(string sourcePropertyPath)
        {
            sourcePath = sourcePropertyPath;
            return this;
        }

        /// <summary>
        /// Apply answers the binding it made here, whereas Apply in MvvmCross returns nothing.
        /// </summary>
        public IMvxBinding Apply()
        {
            // Without For nothing is bound here, while MvvmCross then binds the target view's
            // default property.
            if (target == null || owner?.BindingContext == null || targetPropertyName == null || sourcePath == null)
            {
                MvxTrace.Warn("Binding not applied (target, owner, For or To missing): " + typeof(TTarget).Name + "." + targetPropertyName + " <- " + sourcePath);
                return null;
            }
            var binding = new MvxPropertyBinding(target, targetPropertyName, sourcePath);
            owner.BindingContext.RegisterBinding(target, binding);
            return binding;
        }

        void IMvxApplicable.Apply()
        {
            Apply();
        }
    }

    public class MvxFluentBindingDescription<TTarget, TSource> : MvxFluentBindingDescription<TTarget> where TTarget : class
    {
        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target) : base(owner, target)
        {
        }

        public new MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath)
        {
            base.For(targetPropertyPath);
            return this;
        }

        public new MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            base.For(targetPropertyName);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourcePropertyPath)
        {
            base.To(MvxPropertyPath.FromExpression(sourcePropertyPath));
            return this;
        }
    }
}
