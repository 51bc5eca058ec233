/*
 * Extension that upper-cases text using the app's selected culture.
 */
using System.Globalization;

namespace Shared
{
    public static class TextUtils
    {
        public static string toSmartUpper(this string text)
        {
            CultureInfo cultureInfo = CultureUtils.GetCultureInfo(CultureUtils.GetCulture());
            return text.ToUpper(cultureInfo);
        }
    }
}
