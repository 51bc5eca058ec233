/*
 * Early setup contract for the sampling core with one parameterless RegisterEssential method.
 */
namespace Shared
{
    public interface ISamplingCoreEarlySetup
    {
        void RegisterEssential();
    }
}
