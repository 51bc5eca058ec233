/*
 * Default restriction policy that returns the requested input type unchanged, so SmartEditText
 * keeps whatever type callers set.
 */
using Android.Text;
using Shared;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// EditText restricted behavior configuration.
    /// </summary>
    public class SmartEdittextInputType : ISmartEdittextInputType
    {
        public virtual InputTypes getRestrictedInputType(InputTypes inputType)
        {
            return inputType;
        }
    }
}
