/*
 * Keeps the app language code in private shared preferences and applies it as the locale of
 * Android resource configurations. The constructor opens the preferences before calling
 * SetLanguage, because both reading and saving the code need them. SetLanguage acts only on codes
 * that the resolved ILanguageCheck accepts. It updates the resources of the top activity or the
 * application and reports through languageChangedCallback whether text direction changed.
 * LocalizedString maps a key to the string resource field with that name.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.Text;
using Java.Lang;
using Java.Util;
using Shared;
using System;

namespace com.mivalin.android.core.sdk
{
    public class AndroidLanguageUtil : LanguageUtilBase, IAndroidLanguageUtil
    {
        ISharedPreferences prefs;

        public AndroidLanguageUtil()
        {
            prefs = Android.App.Application.Context.GetSharedPreferences("Mivalin", FileCreationMode.Private);
            SetLanguage(GetCurrentLanguageCode());
        }

        public override string LocalizedString(string key)
        {
            var context = getCurrentContext();
            try
            {
                // If no field has this name, GetField returns null, so this line throws and the
                // catch returns the key itself.
                var resId = (int)typeof(Resource.String).GetField(key).GetValue(null);
                return context.Resources.GetString(resId, key);
            }
            catch
            {
                return key;
            }
        }

        public override void SetLanguage(string language)
        {
            bool isLanguageSupported = SmartResolver.GetInstance<ILanguageCheck>().isLanguageSupported(language);
            if (isLanguageSupported)
            {
                // Comparing the direction before and after the change, for example from "en"
                // (left-to-right) to "ar" (right-to-left), gives true for the callback.
                var oldLanguageLayoutDirection = TextUtilsCompat.GetLayoutDirectionFromLocale(new Java.Util.Locale(
                    GetCurrentLanguage().code));
                var newLanguageLayoutDirection =
                    TextUtilsCompat.GetLayoutDirectionFromLocale(new Java.Util.Locale(language));

                var isLayoutDirectionChanged = oldLanguageLayoutDirection != newLanguageLayoutDirection;

                var editor = prefs.Edit();
                editor.PutString("Language", language);
                // Commit writes synchronously, so the new code is stored before resources are
                // updated and the callback runs.
                editor.Commit();
                updateResources(language, getCurrentContext());
                SmartLogger.info(GetType().Name, "Language changed. New language:" + language);
                // Unsupported codes leave the preferences, the resources and the callback
                // untouched.
                languageChangedCallback?.Invoke(isLayoutDirectionChanged);
            }
        }

        public override string GetCurrentLanguageCode(string defaultLanguage = null)
        {
            if (defaultLanguage == null)
            {
                var languageCheck = Shared.SmartResolver.GetInstance<ILanguageCheck>();

                // The first entry of GetSupportedLanguageCodes is the candidate default, so an
                // empty list would throw here.
                var defaultPhoneLanguage = GetSupportedLanguageCodes()[0].code;
                var isDefaultPhoneLanguageSupported = languageCheck.isLanguageSupported(defaultPhoneLanguage);
                if (isDefaultPhoneLanguageSupported)
                {
                    defaultLanguage = defaultPhoneLanguage;
                }
                else
                {
                    defaultLanguage = "en";
                }
            }

            // The stored value wins, and the computed default is returned only when no "Language"
            // entry exists yet.
            return prefs.GetString("Language", defaultLanguage);
        }

        public override string GetCurrencyLocalizedName(string culture)
        {
            var currencyLocale = getCurrencyLocale(culture);
            var languageLocale = new Java.Util.Locale(LanguageUtils.GetLanguage().code);
            var currency = Java.Util.Currency.GetInstance(currencyLocale);
            var result = currency.GetDisplayName(languageLocale);
            return result;
        }

        private Context getCurrentContext()
        {
            Context context = null;
            try
            {
                // Any failure while resolving the top activity is swallowed, which leaves context
                // null for the fallback below.
                context = Shared.SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            }
            catch
            {
            }

            if (context == null)
            {
                context = Android.App.Application.Context;
            }

            return context;
        }

        private Java.Util.Locale getCurrencyLocale(string culture)
        {
            var cultureParts = culture.Split("-");
            // For example, "en-US" gives Locale("en","US") and "zh-Hans-CN" gives
            // Locale("zh","CN"), while a culture with no hyphen falls back to Locale.Us.
            if (cultureParts.Length >= 2)
            {
                //Languages count as codes with 2 letters, we don't need to care about what comes after.
                //The important part to know is if the Locale is en-US,es-ES... and so on
                return new Java.Util.Locale(cultureParts[0], cultureParts[cultureParts.Length - 1]);
            }

            return Locale.Us;
        }

        public Context onCreateBaseContext(Context context)
        {
            if (context == null)
            {
                // A null context is returned unchanged instead of being resolved.
                return context;
            }
            return updateResources(GetCurrentLanguageCode(), context);
        }

        private Context updateResources(string language, Context context = null)
        {
            // When the caller passes a context, its resources are changed in place and that same
            // context is returned. With no context, the current context is used and a new
            // configuration context is returned, leaving the original untouched. Unsupported codes
            // return the context unchanged.
            var currentContext = context;
            if (currentContext == null)
            {
                currentContext = getCurrentContext();
            }
            var isLanguageSupported = SmartResolver.GetInstance<ILanguageCheck>().isLanguageSupported(language);
            if (isLanguageSupported)
            {
                Shared.SmartLogger.info(base.GetType().ToString(), "updateResources/language=" + language);
                Java.Util.Locale locale = new Java.Util.Locale(language!);
                Resources res = currentContext.Resources;
                Android.Content.Res.Configuration config = new Android.Content.Res.Configuration(res.Configuration);
                // Configuration.SetLocale exists from API 24, and older versions set the Locale
                // field instead.
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.N)
                {
                    config.SetLocale(locale);
                }
                else
                {
                    config.Locale = locale;
                }

                if (context == null)
                {
                    currentContext = currentContext.CreateConfigurationContext(config);
                }
                else
                {
                    res.UpdateConfiguration(config, res.DisplayMetrics);
                }

                // This also sets the process default locale, so Locale-dependent formatting
                // elsewhere follows the chosen language.
                Locale.Default = locale;
            }
            return currentContext;
        }
    }
}
