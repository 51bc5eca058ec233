/*
 * Static front for the resolved ILanguageUtil: each public method forwards to one instance that is
 * fetched on first use and then kept in a static field.
 */
namespace Shared
{
    public class LanguageUtils
    {
        private static ILanguageUtil nativeLanguageUtil;

        public static string LocalizedString(string key)
        {
            return getLanguageUtil().LocalizedString(key);
        }

        public static void SetLanguage(string language)
        {
            getLanguageUtil().SetLanguage(language);
        }

        public static Language GetLanguage()
        {
            return getLanguageUtil().GetCurrentLanguage();
        }

        public static void SetLocalLanguage()
        {
            getLanguageUtil().SetDefaultLanguage();
        }

        public static Language[] GetSupportedLanguageCodes()
        {
            return getLanguageUtil().GetSupportedLanguageCodes();
        }

        public static string[] GetSupportedLanguageNames()
        {
            return getLanguageUtil().GetSupportedLanguageNames();
        }

        public static bool HasManyLanguages()
        {
            return getLanguageUtil().HasManyLanguages();
        }

        /// <summary>
        /// Returns the localName of the current language, not its code.
        /// </summary>
        public static string GetLongLanguage()
        {
            return getLanguageUtil().GetCurrentLanguage().localName;
        }

        /// <summary>
        /// Resolves only while the field is null, so a later change to what the resolver returns
        /// for ILanguageUtil is never picked up.
        /// </summary>
        private static ILanguageUtil getLanguageUtil()
        {
            if (nativeLanguageUtil == null)
            {
                nativeLanguageUtil = SmartResolver.GetInstance<ILanguageUtil>();
            }
            return nativeLanguageUtil;
        }
    }
}
