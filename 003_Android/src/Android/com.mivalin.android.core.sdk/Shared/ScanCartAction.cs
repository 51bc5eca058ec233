/*
 * What a cart scan does: Swap 0, Add 1, Remove 2.
 */
namespace Shared
{
    public enum ScanCartAction
    {
        Swap,
        Add,
        Remove
    }
}
