/*
 * Shared base for localization helpers. Subclasses supply string lookup, language switching, the
 * current-language code and currency names, while this class works out the supported languages.
 * The list comes from the app configuration's general settings and falls back to the configuration
 * flag's short list when that is missing or empty. The current language is found in that list by
 * code or by additional code.
 */
using System;

namespace Shared
{
	public abstract class LanguageUtilBase : ILanguageUtil
	{
		protected IApplicationLifecycleManager applicationLifecycleManager =
			SmartResolver.GetInstance<IApplicationLifecycleManager>();

		protected Action<bool> languageChangedCallback;

		public abstract string LocalizedString(string key);

		public abstract void SetLanguage(string language);

		public abstract string GetCurrentLanguageCode(string defaultLanguage = null);

		public void SetDefaultLanguage()
		{
			// The first supported language serves as the default.
			var appLanguage = GetSupportedLanguageCodes()[0];
			SetLanguage(appLanguage.code);
		}

		public Language[] GetSupportedLanguageCodes()
		{
			var supportedLanguages = applicationLifecycleManager.GetAppConfiguration()?.generalConfiguration?.supportedLanguages;
			if (supportedLanguages == null || supportedLanguages.Length == 0)
			{
				supportedLanguages = SmartResolver.GetInstance<IConfigurationFlag>().LanguagesShort();
			}
			return supportedLanguages;
		}

		public string[] GetSupportedLanguageNames()
		{
			var languageCodes = GetSupportedLanguageCodes();
			var languageNames = new string[languageCodes.Length];

			for (var i = 0; i < languageCodes.Length; i ++)
			{
				languageNames[i] = languageCodes[i].localName;
			}

			return languageNames;
		}

		public bool HasManyLanguages()
		{
			return GetSupportedLanguageCodes().Length > 1;
		}

		public Language GetCurrentLanguage()
		{
			var languageCode = GetCurrentLanguageCode();
			foreach (var language in GetSupportedLanguageCodes())
			{
				if (languageCode == language?.code || languageCode == language?.additionalCode)
				{
					return language;
				}
			}
			// With no match, a Language carrying that code and empty names is returned, so callers
			// always get a non-null result.
			return new Language(languageCode, "", "");
		}
		
		public void setCallback(LanguageChangeDelegate languageChangeDelegate)
		{
			// Only the delegate's onLanguageChange method is kept, and it replaces any earlier
			// callback.
			languageChangedCallback = languageChangeDelegate.onLanguageChange;
		}

		public abstract string GetCurrencyLocalizedName(String culture);
	}
}
