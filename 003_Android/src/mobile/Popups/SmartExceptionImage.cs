/*
 * Default image policy: every exception code shows an image except 90002, and overriding is always
 * allowed.
 */
using Shared.MivaLin.Popups;

namespace Shared
{
    public class SmartExceptionImage : ISmartExceptionImage
    {
        public virtual bool shouldShowImage(int exceptionCode)
        {
            return exceptionCode == 90002 ? false : true;
        }
        
        public virtual bool shouldOverrideExceptionImage(int exception)
        {
            return true;
        }
    }
}
