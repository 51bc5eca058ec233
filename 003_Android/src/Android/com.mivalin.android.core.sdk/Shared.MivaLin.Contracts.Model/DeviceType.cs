/*
 * Names device platforms for contracts: iOS 0, Android 1, Zebra 2.
 */
namespace Shared.MivaLin.Contracts.Model
{
    public enum DeviceTypeContract
    {
        iOS,
        Android,
        Zebra
    }
}
