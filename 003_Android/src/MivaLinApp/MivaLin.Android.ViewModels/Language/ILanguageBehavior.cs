/*
 * Asks whether a language, by code or by the default when null, supports capitals mid-sentence.
 */
namespace Shared
{
    public interface ILanguageBehavior
    {
        bool languageSupportsMidSentenceCapitals(string languageCode = null);
    }
}
