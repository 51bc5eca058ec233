/*
 * Lifecycle model inspector that holds a box id, a live image as bytes, and a live weight.
 */
namespace Shared
{
    public interface IOperatorBoxModelInspector : IBaseLifecycleModelInspector
    {
        long BoxId { get; set; }

        byte[] LiveImage { get; set; }

        double LiveWeight { get; set; }
    }
}
