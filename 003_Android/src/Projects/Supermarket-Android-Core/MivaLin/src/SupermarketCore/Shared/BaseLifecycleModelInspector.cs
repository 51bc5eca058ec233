/*
 * Base for model inspectors that tracks only whether they were initialized and wraps subclass
 * state saving around that flag. SaveState always writes the flag first and calls OnSaveState only
 * when the flag is set, and RestoreState reads the flag the same way. A subclass's payload is
 * therefore present exactly when the flag is true. Clear resets the flag, and subclasses may
 * extend it.
 */
using MvvmCross.ViewModels;

namespace Shared {
    /// <summary>
    ///   This abstract layer is suppose to handle the initializing of objects/variables in model inspectors (Compatible for serializing and deserializing).
    /// </summary>
    public abstract class BaseLifecycleModelInspector : MvxNotifyPropertyChanged,
        IBaseLifecycleModelInspector {
        
        private bool initialized;

        protected abstract void OnSaveState(ISerializer serializer, int flags);

        protected abstract void OnRestoreState(IDeserializer deserializer);

        public void Initialize() {
            SmartLogger.info(GetType(), "Initialize");
            initialized = true;
        }

        public bool IsInitialized() {
            return initialized;
        }

        /// <summary>
        /// Both sides must keep this layout, a boolean followed by the optional payload, or
        /// RestoreState reads the wrong values.
        /// </summary>
        public void SaveState(ISerializer serializer, int flags) {
            serializer.WriteBoolean(initialized);
            if (!initialized) {
                return;
            }
            SmartLogger.info(GetType().ToString(), "SaveState");
            OnSaveState(serializer, flags);
        }

        public void RestoreState(IDeserializer deserializer) {
            initialized = deserializer.ReadBoolean();
            if (!initialized) {
                return;
            }
            SmartLogger.info(GetType().ToString(), "RestoreState");
            OnRestoreState(deserializer);
        }

        public virtual void Clear() {
            SmartLogger.info(GetType().ToString(), "Clear");
            initialized = false;
        }
    }
}
