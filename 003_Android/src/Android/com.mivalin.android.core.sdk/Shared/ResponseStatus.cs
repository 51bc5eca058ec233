/*
 * Response outcome levels, with Ok, Warning and Error holding 0, 1 and 2.
 */
namespace Shared
{
    public enum ResponseStatus
    {
        Ok,
        Warning,
        Error
    }
}
