/*
 * Holds the chosen add-sample option type as lifecycle-managed model state.
 */
namespace Shared
{
    public interface ISamplingOptionsModelInspector : IBaseLifecycleModelInspector
    {
        AddSampleOptionType AddSampleOptionType { get; set; }
    }
}
