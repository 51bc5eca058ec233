namespace Shared
{
    /// <summary>
    /// A language is supported when the store's configuration lists it (by code or additional code),
    /// or, before a configuration is loaded, when the app's build flags list it.
    /// </summary>
    public class LanguageCheck : ILanguageCheck
    {
        public bool isLanguageSupported(string language)
        {
            var supportedLanguages = SmartResolver.GetInstance<IApplicationLifecycleManager>().GetAppConfiguration()?.generalConfiguration?.supportedLanguages;
            if (supportedLanguages == null || supportedLanguages.Length == 0)
            {
                supportedLanguages = SmartResolver.GetInstance<IConfigurationFlag>().LanguagesShort();
            }

            foreach (var supportedLanguage in supportedLanguages)
            {
                if (language == supportedLanguage?.code || language == supportedLanguage?.additionalCode)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
