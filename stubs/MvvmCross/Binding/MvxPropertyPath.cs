// Stands in for MvvmCross's binding-path parsing: a lambda such as vm => vm.a.b becomes "a.b", and names are
// looked up on the runtime type of each object (binding by name, as MvvmCross does).
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace MvvmCross.Binding
{
    public static class MvxPropertyPath
    {
        public static string FromExpression(LambdaExpression expression)
        {
            var names = new List<string>();
            var body = expression.Body;
            while (true)
            {
                while (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
                    body = unary.Operand;
                if (body is MemberExpression member)
                {
                    names.Insert(0, member.Member.Name);
                    body = member.Expression;
                    continue;
                }
                if (body is ParameterExpression)
                    break;
                // A path with an indexer such as vm.Items[0] throws here, while the MvvmCross
                // parser turns the index into a part of the path.
                throw new ArgumentException("Binding path must be a chain of properties: " + expression);
            }
            return string.Join(".", names);
        }

        internal static PropertyInfo FindProperty(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            for (var t = type; t != null; t = t.BaseType)
            {
                var property = t.GetProperty(name, flags);
                if (property != null)
                    return property;
            }
            foreach (var face in type.GetInterfaces())
            {
                var property = face.GetProperty(name);
                if (property != null)
                    return property;
            }
            return null;
        }

        internal static FieldInfo FindField(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            for (var t = type; t != null; t = t.BaseType)
            {
                var field = t.GetField(name, flags);
                if (field != null)
                    return field;
            }
            return null;
        }

        internal static object GetValue(object obj, string name)
        {
            if (obj == null)
                return null;
            var property = FindProperty(obj.GetType(), name);
            if (property != null && property.GetGetMethod(true) != null)
                return property.GetValue(obj);
            var field = FindField(obj.GetType(), name);
            if (field != null)
                return field.GetValue(obj);
            throw new MissingMemberException(obj.GetType().Name, name);
        }

        internal static Type GetMemberType(object obj, string name)
        {
            var property = FindProperty(obj.GetType(), name);
            if (property != null)
                return property.PropertyType;
            var field = FindField(obj.GetType(), name);
            if (field != null)
                return field.FieldType;
            throw new MissingMemberException(obj.GetType().Name, name);
        }

        // Private setters are written too (MvvmCross writes two-way values through reflection).
        internal static void SetValue(object obj, string name, object value)
        {
            var property = FindProperty(obj.GetType(), name);
            if (property != null)
            {
                var setter = property.GetSetMethod(true);
                if (setter == null)
                    throw new MissingMemberException(obj.GetType().Name, name + " (no setter)");
                setter.Invoke(obj, new[] { value });
                return;
            }
            var field = FindField(obj.GetType(), name);
            if (field == null)
                throw new MissingMemberException(obj.GetType().Name, name);
            field.SetValue(obj, value);
        }
    }
}
