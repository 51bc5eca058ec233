// Stands in for MvvmCross's Android target bindings that write back: EditText.Text (after the text changed) and
// RatingBar.Rating (when the rating changed). Other targets are one-way.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace MvvmCross.Platforms.Android.Binding
{
    public static class MvxAndroidTwoWayTargets
    {
        private static readonly (string ViewType, string Property, string Event)[] TwoWayTargets =
        {
            ("Android.Widget.EditText", "Text", "AfterTextChanged"),
            ("Android.Widget.RatingBar", "Rating", "RatingBarChange"),
        };

        // Returns the subscription to the view's change event, or null when the target is one-way.
        public static IDisposable Subscribe(object target, string propertyName, Action changed)
        {
            if (target == null)
                return null;
            foreach (var twoWay in TwoWayTargets.Where(t => t.Property == propertyName))
            {
                if (!IsA(target.GetType(), twoWay.ViewType))
                    continue;
                var eventInfo = target.GetType().GetEvent(twoWay.Event, BindingFlags.Public | BindingFlags.Instance);
                if (eventInfo == null)
                {
                    MvxTrace.Warn(twoWay.ViewType + " has no event " + twoWay.Event + "; binding is one-way");
                    return null;
                }
                var handler = CreateHandler(eventInfo.EventHandlerType, changed);
                eventInfo.AddEventHandler(target, handler);
                return new Subscription(() => eventInfo.RemoveEventHandler(target, handler));
            }
            return null;
        }

        private static bool IsA(Type type, string fullName)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (t.FullName == fullName)
                    return true;
            return false;
        }

        // A delegate of the event's own type that ignores its arguments and calls `changed`.
        private static Delegate CreateHandler(Type handlerType, Action changed)
        {
            var parameters = handlerType.GetMethod("Invoke").GetParameters()
                .Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var body = Expression.Invoke(Expression.Constant(changed));
            return Expression.Lambda(handlerType, body, parameters).Compile();
        }

        private class Subscription : IDisposable
        {
            private Action dispose;

            public Subscription(Action dispose)
            {
                this.dispose = dispose;
            }

            public void Dispose()
            {
                dispose?.Invoke();
                dispose = null;
            }
        }
    }
}
