/*
 * Error-level SmartException with the fixed code 90401, raised with no arguments.
 */
namespace Shared
{
    public class NoShopperSmartException : SmartException
    {
        public NoShopperSmartException() : base(90401, ExceptionLevel.Error) { }
    }
}
