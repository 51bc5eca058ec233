/*
 * Holds the order being recovered.
 */
namespace Shared
{
    public interface IOrderRecoveryModelInspector
    {
        SmartOrder Order { get; set; }
    }
}
