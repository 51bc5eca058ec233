/*
 * Registers the essential early setup by calling an overridable hook for deserializables, which is
 * empty here, so any registrations come from subclasses.
 */
using Shared;

namespace com.mivalin.android.Sampling
{
    public class SamplingAndroidEarlySetup : ISamplingEarlySetup
    {
        public void RegisterEssential()
        {
            this.RegisterDeserializables();
        }

        protected virtual void RegisterDeserializables()
        {
        }
    }
}
