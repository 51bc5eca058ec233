/*
 * Error-level SmartException with the fixed code 80401, raised with no arguments.
 */
namespace Shared
{
    public class UnauthorizedSmartException : SmartException
    {
        public UnauthorizedSmartException() : base(80401, ExceptionLevel.Error) { }
    }
}
