/*
 * Early setup contract for sampling with one parameterless RegisterEssential method.
 */
namespace Shared
{
    public interface ISamplingEarlySetup
    {
        void RegisterEssential();
    }
}
