/*
 * Tells whether a language code is supported. LanguageCheck checks the store configuration first,
 * then the build flags.
 */
namespace Shared
{
    public interface ILanguageCheck
    {
        bool isLanguageSupported(string language);
    }
}
