/*
 * Localization contract: it reports the current and supported languages, localizes strings and
 * currency names, switches the language or resets it to the default, and takes a callback to
 * notify when the language changes.
 */
using System;

namespace Shared
{
    public interface ILanguageUtil
    {
        string GetCurrencyLocalizedName(String culture);

        Language GetCurrentLanguage();

        string GetCurrentLanguageCode(string defaultLanguage = null);

        Language[] GetSupportedLanguageCodes();

        string[] GetSupportedLanguageNames();

        bool HasManyLanguages();

        string LocalizedString(string key);

        void SetDefaultLanguage();

        void SetLanguage(string language);

        void setCallback(LanguageChangeDelegate languageChangeDelegate);
    }
}
