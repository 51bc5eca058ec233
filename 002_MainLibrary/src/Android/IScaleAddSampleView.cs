/*
 * Marker for the scale add-sample view; Setup registers ScaleAddSampleView for it.
 */
namespace Shared
{
    public interface IScaleAddSampleView : IAddSampleView
    {
    }
}
