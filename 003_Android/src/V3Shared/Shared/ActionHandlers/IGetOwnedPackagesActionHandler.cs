/*
 * Marker action handler contract that adds no members to IActionHandlerBase.
 */
namespace Shared
{
    public interface IGetOwnedPackagesActionHandler : IActionHandlerBase
    {
    }
}
