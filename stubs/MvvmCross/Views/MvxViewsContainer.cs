// Stands in for MvvmCross's view lookup: pairs each concrete view class of the view assemblies with the type
// of its public ViewModel property.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Exceptions;
using MvvmCross.IoC;
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    public interface IMvxViewsContainer
    {
        Type GetViewType(Type viewModelType);
        Type GetViewModelType(Type viewType);
    }

    /// <summary>
    /// Views are paired with view models only by the type of their ViewModel property; MvvmCross
    /// also uses the IMvxView&lt;TViewModel&gt; argument, the MvxViewFor attribute and the naming
    /// convention.
    /// </summary>
    public class MvxViewsContainer : IMvxViewsContainer
    {
        private readonly Dictionary<Type, Type> viewByViewModel = new Dictionary<Type, Type>();

        public MvxViewsContainer(IEnumerable<Assembly> viewAssemblies, Type viewBaseType)
        {
            foreach (var assembly in viewAssemblies.Distinct())
            {
                foreach (var viewType in assembly.CreatableTypes().Where(viewBaseType.IsAssignableFrom))
                {
                    var viewModelType = GetViewModelType(viewType);
                    if (viewModelType != null && !viewByViewModel.ContainsKey(viewModelType))
                        viewByViewModel[viewModelType] = viewType;
                }
            }
        }

        public Type GetViewType(Type viewModelType)
        {
            if (viewByViewModel.TryGetValue(viewModelType, out Type viewType))
                return viewType;
            throw new MvxException("No view found for " + viewModelType.FullName);
        }

        // The ViewModel property declared nearest to the view class decides (views hide it with `new`).
        public Type GetViewModelType(Type viewType)
        {
            for (var type = viewType; type != null; type = type.BaseType)
            {
                var property = type.GetProperty("ViewModel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property == null)
                    continue;
                var viewModelType = property.PropertyType;
                if (viewModelType == typeof(IMvxViewModel) || viewModelType.IsInterface || viewModelType.IsAbstract)
                    return null;
                return viewModelType;
            }
            return null;
        }
    }
}
