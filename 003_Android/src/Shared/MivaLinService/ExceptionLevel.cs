/*
 * Severity or kind of an exception; values run from Error 0 through Fatal 5.
 */
namespace Shared
{
    public enum ExceptionLevel
    {
        Error, Warning, Info, Approve, Password,
        Fatal
    }
}
