namespace com.mivalin.Sampling.MobileScale.core
{
    // GATT identifiers of the Bluetooth scale: the standard Weight Scale service and its Weight Measurement characteristic.
    public static class BluetoothScaleAttributes
    {
        public const string SERVICE_UUID = "0000181d-0000-1000-8000-00805f9b34fb";
        public const string WEIGHT_MEASUREMENT_UUID = "00002a9d-0000-1000-8000-00805f9b34fb";
        public const string CLIENT_CHARACTERISTIC_CONFIG_UUID = "00002902-0000-1000-8000-00805f9b34fb";
    }
}
