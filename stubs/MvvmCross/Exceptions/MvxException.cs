// Stands in for MvvmCross.Exceptions.MvxException: the error the replacement throws (e.g. unresolvable IoC type).
using System;

namespace MvvmCross.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException(string message) : base(message)
        {
        }

        public MvxException(Exception innerException, string message) : base(message, innerException)
        {
        }
    }
}
