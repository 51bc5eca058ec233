/*
 * Holds a service error's numeric code as model state.
 */
namespace Shared
{
    public interface IServiceErrorModelInspector
    {
        int errorCode { get; set; }
    }
}
