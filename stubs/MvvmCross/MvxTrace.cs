// Stands in for MvvmCross's logging: warnings of the replacement go to standard error.
using System;

namespace MvvmCross
{
    internal static class MvxTrace
    {
        public static void Warn(string message)
        {
            Console.Error.WriteLine("[mvx] " + message);
        }

        public static void Warn(Exception exception, string message)
        {
            var inner = exception is System.Reflection.TargetInvocationException && exception.InnerException != null ? exception.InnerException : exception;
            Console.Error.WriteLine("[mvx] " + message + ": " + inner.GetType().Name + ": " + inner.Message);
        }
    }
}
