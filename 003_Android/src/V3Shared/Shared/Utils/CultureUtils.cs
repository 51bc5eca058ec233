/*
 * Chooses and stores the active display culture code, and derives currency symbols and localized
 * currency names from it. The code is kept in the resolved ICacher under the key "culture".
 * GetCulture prefers the current order's store currency, then the cached code if it appears among
 * several configured cultures, and otherwise the first configured culture. getCultures uses the
 * app configuration's display currencies when that list is non-empty, else the configuration flag
 * list. The cacher and language utility are resolved once and kept in static fields.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Shared
{
    public class CultureUtils
    {
        private static ILanguageUtil nativeILanguageUtil;
        private static ICacher cacher;
        /// <summary>
        /// Constructing an instance saves back whatever GetCulture resolves, so afterwards the
        /// cache holds the chosen code.
        /// </summary>
        public CultureUtils()
        {
            SetCulture(GetCulture());
        }

        public static void SetCulture(string culture)
        {
            var cacher = getCacher();
            cacher.SaveString("culture", culture);
        }

        public static string GetCulture()
        {
            var cacher = getCacher();
            var culture = cacher.GetString("culture");
            var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            var store = smartOrder?.store;
            var storeCurrency = store?.supportedCurrency;
            // A store currency short-circuits the rest: its code is returned, even if null,
            // without checking the configured list or the cache.
            if (storeCurrency != null) {
                return storeCurrency.code;
            }

            Currency[] cultures = getCultures();

            bool containsActiveCulture = false;
            foreach (var item in cultures)
            {
                if (item.code == culture)
                {
                    containsActiveCulture = true;
                    break;
                }
            }
            // The cached code is replaced when it is empty, absent from the list, or when at most
            // one culture is configured; for example, a cached fr-FR with list [en-US, de-DE]
            // yields en-US. The list must be non-empty here because cultures[0] is read.
            if ((string.IsNullOrEmpty(culture) || cultures.Length <= 1 || !containsActiveCulture))
            {
                if (!string.IsNullOrEmpty(storeCurrency?.code))
                {
                    culture = storeCurrency.code;
                }
                else
                {
                    culture = cultures[0].code;
                }
            }
            return culture;
        }

        /// <summary>
        /// Uses the platform's symbol for the resolved culture; unlike the symbol map below, no
        /// configured override is applied.
        /// </summary>
        public static string GetCurrencySymbol() {
            var culture = GetCulture();
            CultureInfo ci = GetCultureInfo(culture);
            return ci.NumberFormat.CurrencySymbol;
        }

        /// <summary>
        /// Maps each localized currency name to its symbol, with overrides applied first. When two
        /// cultures localize to the same name, the earlier one in the list keeps the entry.
        /// </summary>
        public static Dictionary<string, string> GetCurrencySymbolsWithLocalizedNames() {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            Currency[] cultures = getCultures();
            foreach (var culture in cultures) {
                CultureInfo ci = GetCultureInfo(culture.code);

                var nf = ci.NumberFormat;
                var symbolOverride = getCurrencySymbolOverride(culture.code);
                if (!string.IsNullOrEmpty(symbolOverride)) {
                    nf.CurrencySymbol = symbolOverride;
                }

                var cultureName = getLocalizationUtil().GetCurrencyLocalizedName(ci.Name);
                var currencySymbol = ci.NumberFormat.CurrencySymbol;
                if (!dict.ContainsKey(cultureName)) {
                    dict.Add(cultureName, currencySymbol);
                }
            }
            return dict;
        }

        /// <summary>
        /// Returns null when there is no override map, no entry for the exact code, or an empty
        /// symbol.
        /// </summary>
        public static string getCurrencySymbolOverride(string culture)
        {
            Dictionary<string, string> currencySymbolOverrides = SmartResolver.GetInstance<IConfigurationFlag>().CurrencySymbolOverrides();
            if (currencySymbolOverrides != null && currencySymbolOverrides.ContainsKey(culture)) {
                var symbol = currencySymbolOverrides[culture];
                if (!string.IsNullOrEmpty(symbol)) {
                    return symbol;
                }
            }
            return null;
        }

        /// <summary>
        /// Any name the constructor rejects, including null, falls back to en-US.
        /// </summary>
        public static CultureInfo GetCultureInfo(string culture)
        {
            CultureInfo ci;
            try
            {
                ci = new CultureInfo(culture);
            }
            catch
            {
                ci = new CultureInfo("en-US");
            }
            return ci;
        }

        private static ILanguageUtil getLocalizationUtil()
        {
            if (nativeILanguageUtil == null)
            {
                nativeILanguageUtil = SmartResolver.GetInstance<ILanguageUtil>();
            }
            return nativeILanguageUtil;
        }

        /// <summary>
        /// Display currencies from the app configuration replace the flag list only when present
        /// and non-empty.
        /// </summary>
        public static Currency[] getCultures()
        {
            var cultures = SmartResolver.GetInstance<IConfigurationFlag>().CultureInfoList();
            var appConfiguration = SmartResolver.GetInstance<IApplicationLifecycleManager>()?.GetAppConfiguration();
            var generalConfiguration = appConfiguration?.generalConfiguration;
            var supportedDisplayCurrencies = generalConfiguration?.supportedDisplayCurrencies;

            if (supportedDisplayCurrencies != null && supportedDisplayCurrencies.Length > 0) {
                cultures = supportedDisplayCurrencies;
            }
            return cultures;
        }

        private static ICacher getCacher()
        {
            if (cacher == null)
            {
                cacher = SmartResolver.GetInstance<ICacher>();
            }
            return cacher;
        }
    }
}
