/*
 * Holds the chosen add-sample option and persists it through the lifecycle save and restore hooks.
 * Clear resets it to manual.
 */
using Shared;
using com.mivalin.Sampling.core;

namespace com.mivalin.Sampling.MobileScale.core
{
    public class SamplingOptionsModelInspector : BaseLifecycleModelInspector, ISamplingOptionsModelInspector
    {
        public AddSampleOptionType AddSampleOptionType { get; set; }

        public override void Clear()
        {
            base.Clear();
            // After a clear, the option falls back to manual entry.
            AddSampleOptionType = AddSampleOptionType.manual;
        }

        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            // This is the only value written, so OnRestoreState must read exactly one enum of the
            // same type to stay in step.
            serializer.WriteEnum(AddSampleOptionType);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            AddSampleOptionType = deserializer.ReadEnum<AddSampleOptionType>();
        }
    }
}
