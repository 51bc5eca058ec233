/*
 * A navigator contract with a single parameterless navigate call.
 */
namespace Shared
{
    public interface IPaidOrderNavigator
    {
        void navigate();
    }
}
