// Stand-in for the Android platform: java.util Locale and Currency over .NET cultures.
using System;
using System.Globalization;
using System.Linq;

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        static Locale defaultLocale;

        public Locale(string language) : this(language, "") { }
        public Locale(string language, string country) : this(language, country, "") { }
        public Locale(string language, string country, string variant)
        {
            Language = (language ?? "").ToLowerInvariant();
            Country = (country ?? "").ToUpperInvariant();
            Variant = variant ?? "";
        }

        public string Language { get; }
        public string Country { get; }
        public string Variant { get; }

        public static Locale Default
        {
            get
            {
                if (defaultLocale == null)
                {
                    var c = CultureInfo.CurrentCulture;
                    var region = c.Name.Contains('-') ? c.Name.Substring(c.Name.IndexOf('-') + 1) : "";
                    defaultLocale = new Locale(string.IsNullOrEmpty(c.TwoLetterISOLanguageName) || c.TwoLetterISOLanguageName == "iv" ? "en" : c.TwoLetterISOLanguageName, region);
                }
                return defaultLocale;
            }
            set => defaultLocale = value;
        }

        public static Locale English { get; } = new Locale("en");
        public static Locale Us { get; } = new Locale("en", "US");
        public static Locale Uk { get; } = new Locale("en", "GB");
        public static Locale German { get; } = new Locale("de");
        public static Locale French { get; } = new Locale("fr");
        public static Locale Root { get; } = new Locale("");

        public static Locale ForLanguageTag(string tag)
        {
            var parts = (tag ?? "").Split('-', '_');
            // Only the first two subtags are read, so zh-Hant-TW gives country HANT, where Java
            // takes Hant as the script and TW as the region.
            return new Locale(parts[0], parts.Length > 1 ? parts[1] : "");
        }

        /// <summary>
        /// An empty language gives an empty tag here, as for Root; Java gives und.
        /// </summary>
        public string ToLanguageTag() => Country.Length > 0 ? Language + "-" + Country : Language;

        /// <summary>The .NET culture of this locale (invariant when unknown).</summary>
        public CultureInfo Culture
        {
            get
            {
                try { return CultureInfo.GetCultureInfo(ToLanguageTag()); }
                catch (CultureNotFoundException) { return CultureInfo.InvariantCulture; }
            }
        }

        public string DisplayLanguage => Culture.EnglishName;
        public string DisplayName => Culture.DisplayName;
        public string GetDisplayLanguage(Locale inLocale) => Culture.EnglishName;
        public string ISO3Language => Culture.ThreeLetterISOLanguageName;

        public override string ToString() => Country.Length > 0 ? Language + "_" + Country : Language;
        public override bool Equals(object obj) => obj is Locale l && l.Language == Language && l.Country == Country && l.Variant == Variant;
        public override int GetHashCode() => ToString().GetHashCode();
    }

    public sealed class Currency : Java.Lang.Object
    {
        readonly RegionInfo region;

        Currency(string code, RegionInfo region) { CurrencyCode = code; this.region = region; }

        public string CurrencyCode { get; }
        public string Symbol => region?.CurrencySymbol ?? CurrencyCode;

        public static Currency GetInstance(Locale locale)
        {
            if (string.IsNullOrEmpty(locale?.Country)) throw new Java.Lang.IllegalArgumentException("Unsupported ISO 3166 country: " + locale);
            var region = new RegionInfo(locale.Country);
            return new Currency(region.ISOCurrencySymbol, region);
        }

        public static Currency GetInstance(string currencyCode)
        {
            foreach (var c in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                RegionInfo r;
                try { r = new RegionInfo(c.Name); } catch (ArgumentException) { continue; }
                if (r.ISOCurrencySymbol == currencyCode) return new Currency(currencyCode, r);
            }
            // An unknown code still gives a Currency here; Java throws IllegalArgumentException.
            return new Currency(currencyCode, null);
        }

        public string GetDisplayName(Locale locale) => region?.CurrencyEnglishName ?? CurrencyCode;
        public string DisplayName => GetDisplayName(Locale.Default);
        public string GetSymbol(Locale locale) => Symbol;
        public override string ToString() => CurrencyCode;
    }

    public class Random : Java.Lang.Object
    {
        readonly System.Random random;
        public Random() { random = new System.Random(); }
        /// <summary>
        /// The seed is cut to 32 bits and fed to System.Random, so the same seed gives other
        /// numbers than in Java.
        /// </summary>
        public Random(long seed) { random = new System.Random((int)seed); }
        /// <summary>
        /// The upper bound is exclusive, so int.MaxValue never comes; Java can return every int.
        /// </summary>
        public virtual int NextInt() => random.Next(int.MinValue, int.MaxValue);
        public virtual int NextInt(int bound) => random.Next(bound);
        public virtual double NextDouble() => random.NextDouble();
        public virtual bool NextBoolean() => random.Next(2) == 1;
        public virtual void NextBytes(byte[] bytes) => random.NextBytes(bytes);
        public virtual long NextLong() => random.NextInt64();
    }

    public class UUID : Java.Lang.Object
    {
        readonly Guid guid;
        UUID(Guid g) { guid = g; }
        public static UUID RandomUUID() => new UUID(Guid.NewGuid());
        public static UUID FromString(string s) => new UUID(Guid.Parse(s));
        public override string ToString() => guid.ToString();
    }
}
