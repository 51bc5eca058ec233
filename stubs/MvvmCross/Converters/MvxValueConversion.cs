// Stands in for MvvmCross's plain value coercion between binding source and target (no value converters):
// number <-> string, number -> bool (non-zero), double <-> float, enums, culture CurrentUICulture.
using System;
using System.Globalization;

namespace MvvmCross.Converters
{
    public static class MvxValueConversion
    {
        public static object MakeSafeValue(object value, Type targetType)
        {
            if (targetType == typeof(object))
                return value;
            if (value == null)
                return targetType.IsValueType ? Activator.CreateInstance(targetType) : null;
            if (targetType.IsInstanceOfType(value))
                return value;

            var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (type == typeof(string))
                return Convert.ToString(value, CultureInfo.CurrentUICulture);
            if (type.IsEnum)
                return value is string text ? Enum.Parse(type, text, true) : Enum.ToObject(type, value);
            if (type == typeof(bool) && !(value is string) && value is IConvertible)
                return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
            if (value is string s && string.IsNullOrWhiteSpace(s) && type.IsValueType)
                return Activator.CreateInstance(targetType);
            return Convert.ChangeType(value, type, CultureInfo.CurrentUICulture);
        }
    }
}
