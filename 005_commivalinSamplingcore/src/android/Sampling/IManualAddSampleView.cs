/*
 * View contract for manually adding a sample, declaring no members.
 */
namespace Shared
{
    public interface IManualAddSampleView
    {
    }
}
