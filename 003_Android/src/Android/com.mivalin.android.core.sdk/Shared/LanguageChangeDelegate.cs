/*
 * Is told when the language changes and whether the text direction flipped.
 */
namespace Shared
{
    public interface LanguageChangeDelegate
    {

        void onLanguageChange(bool languageDirectionChanged);


    }
}
