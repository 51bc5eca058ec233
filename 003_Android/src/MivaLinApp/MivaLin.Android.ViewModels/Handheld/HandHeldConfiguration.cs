/*
 * Handheld device settings: switches for app update, heartbeat and log upload, the default scanner
 * mode, an install path and a log size limit. Properties are set only by the full constructor or
 * by Deserialize.
 */
using Shared.MivaLin.Model;

namespace Shared
{
    public class HandHeldConfiguration : ISerializable, IDeserializable<HandHeldConfiguration>
    {
        public bool shouldUpdateHhdAppVersion { get; private set; }
        public bool heartbeatEnabled { get; private set; }
        public bool sendLogsToStorageEnabled { get; private set; }
        public HandHeldScannerMode defaultScannerMode { get; private set; }
        public string apkInstallationPath { get; private set; }
        public int maxLogSize { get; private set; }

        /// <summary>
        /// Leaves false switches, the default enum value, a null path and zero size until
        /// Deserialize fills them.
        /// </summary>
        public HandHeldConfiguration() { }

        public HandHeldConfiguration(bool shouldUpdateHhdAppVersion, bool heartbeatEnabled, bool sendLogsToStorageEnabled, HandHeldScannerMode defaultScannerMode, string apkInstallationPath, int maxLogSize)
        {
            this.shouldUpdateHhdAppVersion = shouldUpdateHhdAppVersion;
            this.heartbeatEnabled = heartbeatEnabled;
            this.sendLogsToStorageEnabled = sendLogsToStorageEnabled;
            this.defaultScannerMode = defaultScannerMode;
            this.apkInstallationPath = apkInstallationPath;
            this.maxLogSize = maxLogSize;
        }

        /// <summary>
        /// This order is the serialized layout: three booleans, the enum, the string, then the int;
        /// Deserialize reads the same order, so any new field must be added at the same place in
        /// both.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteBoolean(shouldUpdateHhdAppVersion);
            serializer.WriteBoolean(heartbeatEnabled);
            serializer.WriteBoolean(sendLogsToStorageEnabled);
            serializer.WriteEnum(defaultScannerMode);
            serializer.WriteString(apkInstallationPath);
            serializer.WriteInt(maxLogSize);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            shouldUpdateHhdAppVersion = deserializer.ReadBoolean();
            heartbeatEnabled = deserializer.ReadBoolean();
            sendLogsToStorageEnabled = deserializer.ReadBoolean();
            defaultScannerMode = deserializer.ReadEnum<HandHeldScannerMode>();
            apkInstallationPath = deserializer.ReadString();
            maxLogSize = deserializer.ReadInt();
        }
    }
}
