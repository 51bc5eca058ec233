// Stands in for MvvmCross's view-model loader: builds a view model for a request (constructor through IoC),
// calls its Init(...) methods by reflection with the request's parameters, then Start and Prepare.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MvvmCross.Exceptions;

namespace MvvmCross.ViewModels
{
    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request);
    }

    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        /// <summary>
        /// No saved state is reloaded and Initialize is not called here, unlike MvvmCross's
        /// locator; the navigation service, the view dispatcher and MvxActivity call Initialize
        /// themselves.
        /// </summary>
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request)
        {
            if (request is MvxViewModelInstanceRequest instanceRequest)
                return instanceRequest.ViewModelInstance;

            var viewModelType = request.ViewModelType;
            if (viewModelType == null || !typeof(IMvxViewModel).IsAssignableFrom(viewModelType))
                throw new MvxException("Not a view model type: " + viewModelType);

            IMvxViewModel viewModel;
            try
            {
                viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);
            }
            catch (Exception e)
            {
                throw new MvxException(e, "Failed to construct view model " + viewModelType.FullName);
            }

            CallInitMethods(viewModel, request.ParameterValues ?? new Dictionary<string, string>());
            viewModel.Start();
            viewModel.Prepare();
            return viewModel;
        }

        // Every public Init method gets its arguments by parameter name; a missing one takes its default.
        private static void CallInitMethods(IMvxViewModel viewModel, IDictionary<string, string> parameters)
        {
            // Every argument is read from the request by parameter name, and no single parameter
            // object is filled from the request's fields.
            var methods = viewModel.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == "Init" && !m.IsGenericMethodDefinition);
            foreach (var method in methods)
            {
                var argumentInfos = method.GetParameters();
                var arguments = new object[argumentInfos.Length];
                for (int i = 0; i < argumentInfos.Length; i++)
                    arguments[i] = GetArgument(argumentInfos[i], parameters);
                method.Invoke(viewModel, arguments);
            }
        }

        private static object GetArgument(ParameterInfo parameter, IDictionary<string, string> parameters)
        {
            var value = parameters.FirstOrDefault(p => string.Equals(p.Key, parameter.Name, StringComparison.OrdinalIgnoreCase));
            if (value.Key == null)
            {
                if (parameter.HasDefaultValue)
                    return parameter.DefaultValue;
                return parameter.ParameterType.IsValueType ? Activator.CreateInstance(parameter.ParameterType) : null;
            }
            return ConvertParameter(value.Value, parameter.ParameterType);
        }

        private static object ConvertParameter(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            var underlying = Nullable.GetUnderlyingType(type);
            if (text == null)
                return underlying != null || !type.IsValueType ? null : Activator.CreateInstance(type);
            var target = underlying ?? type;
            if (target.IsEnum)
                return Enum.Parse(target, text, true);
            if (target == typeof(Guid))
                return Guid.Parse(text);
            var converter = TypeDescriptor.GetConverter(target);
            if (converter.CanConvertFrom(typeof(string)))
                return converter.ConvertFromInvariantString(text);
            return Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        }
    }
}
