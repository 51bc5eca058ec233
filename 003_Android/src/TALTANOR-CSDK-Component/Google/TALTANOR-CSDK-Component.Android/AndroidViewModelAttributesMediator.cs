/*
 * Wraps an Android Bundle behind the shared IViewModelAttributesMediator interface, so typed reads
 * and writes go straight to the bundle given at construction. Every getter takes an optional
 * default. When none is given, it calls the bundle's one-argument getter, which yields the type's
 * zero value (or null for strings) for a missing key. When one is given, it calls the two-argument
 * overload, which returns that default instead. Puts change the same bundle in place, so whoever
 * owns the Bundle sees each write.
 */
using System;

using Android.OS;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// UI agnostic class that abstracts the differences between view model state management modules
    /// </summary>
    public class AndroidViewModelAttributesMediator : Shared.IViewModelAttributesMediator
    {

        /// <summary>
        /// Held by reference and never replaced, so every Put lands in the caller's bundle.
        /// </summary>
        private Bundle bundle;

        public AndroidViewModelAttributesMediator(Bundle bundle)
        {
            this.bundle = bundle;
        }

        /// <summary>
        /// With no default, a missing key reads as false, because the one-argument Bundle getter
        /// falls back to false.
        /// </summary>
        public bool GetBoolean(String key, bool? defaultValue = null)
        {
            if (!defaultValue.HasValue)
            {
                return bundle.GetBoolean(key);
            }
            else
            {
                return bundle.GetBoolean(key, defaultValue.Value);
            }
        }

        public double GetDouble(String key, double? defaultValue = null)
        {
            if (!defaultValue.HasValue)
            {
                return bundle.GetDouble(key);
            }
            else
            {
                return bundle.GetDouble(key, defaultValue.Value);
            }
        }

        public float GetFloat(String key, float? defaultValue = null)
        {
            if (!defaultValue.HasValue)
            {
                return bundle.GetFloat(key);
            }
            else
            {
                return bundle.GetFloat(key, defaultValue.Value);
            }
        }

        public long GetLong(String key, long? defaultValue = null)
        {
            if (!defaultValue.HasValue)
            {
                return bundle.GetLong(key);
            }
            else
            {
                return bundle.GetLong(key, defaultValue.Value);
            }
        }

        /// <summary>
        /// The null check stands in for HasValue here, so passing null and passing nothing both
        /// give null for a missing key, while "" is forwarded and returned for a missing key.
        /// </summary>
        public string GetString(String key, String defaultValue = null)
        {
            if (defaultValue == null)
            {
                return bundle.GetString(key);
            }
            else
            {
                return bundle.GetString(key, defaultValue);
            }
        }

        public int GetInt(String key, int? defaultValue = null)
        {
            if (!defaultValue.HasValue)
            {
                return bundle.GetInt(key);
            }
            else
            {
                return bundle.GetInt(key, defaultValue.Value);
            }
        }


        public void PutBoolean(String key, bool val)
        {
            bundle.PutBoolean(key, val);
        }
        
        public void PutDouble(String key, double val)
        {
            bundle.PutDouble(key, val);
        }

        public void PutFloat(String key, float val)
        {
            bundle.PutFloat(key, val);
        }

        public void PutLong(String key, long val)
        {
            bundle.PutLong(key, val);
        }

        public void PutString(String key, String val)
        {
            bundle.PutString(key, val);
        }

        public void PutInt(String key, int val)
        {
            bundle.PutInt(key, val);
        }

    }
}
