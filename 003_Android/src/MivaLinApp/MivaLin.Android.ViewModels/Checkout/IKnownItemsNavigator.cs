/*
 * A navigator contract with a forward-navigation call and a settable should-move-forward flag.
 */
namespace Shared
{
    public interface IKnownItemsNavigator
    {
        void NavigateForward();

        bool shouldMoveForward { get; set; }
    }
}
