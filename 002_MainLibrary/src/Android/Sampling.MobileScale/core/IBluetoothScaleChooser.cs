/*
 * Empty marker interface for choosing a Bluetooth scale.
 */
namespace com.mivalin.Sampling.MobileScale.core
{
    public interface IBluetoothScaleChooser
    {
    }
}
