/*
 * Lifecycle contract: reset, initialize, check initialization, get the selected configuration,
 * save and restore state.
 */
namespace Shared
{
    public interface ISamplingLifecycleManager
    {
        void Reset();

        SmartBUConfiguration GetSelectedBUConfiguration();

        void Initialize();

        bool IsInitialized();

        void RestoreState(IDeserializer deserializer);

        void SaveState(ISerializer serializer, int flags);
    }
}
