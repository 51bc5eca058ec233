/*
 * Tells whether a language capitalizes words mid-sentence; only the code "de" answers true.
 */
namespace Shared
{
    public class LanguageBehavior : ILanguageBehavior
    {
        ILanguageUtil languageUtil;

        public LanguageBehavior()
        {
            languageUtil = SmartResolver.GetInstance<ILanguageUtil>();
        }

        public bool languageSupportsMidSentenceCapitals(string languageCode = null)
        {
            // Without an argument, the current language code is taken from the util resolved at
            // construction.
            string code = languageCode != null ? languageCode : languageUtil.GetCurrentLanguageCode();

            switch (code)
            {
                case "de":
                    return true;
                default:
                    return false;
            }
        }
    }
}
