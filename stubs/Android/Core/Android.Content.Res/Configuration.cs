// Stand-in for the Android platform: Android.Content.Res configuration, assets, display metrics.
using System.Collections.Generic;
using System.IO;

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        public Configuration() { }
        public Configuration(Configuration other) { if (other != null) Locale = other.Locale; }

        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
        public Android.OS.LocaleList Locales => new Android.OS.LocaleList(Locale);
        public void SetLocale(Java.Util.Locale locale) { Locale = locale; }
        /// <summary>
        /// This stub ignores the locale, where Android sets the layout direction from it
        /// (right-to-left for scripts such as Arabic).
        /// </summary>
        public void SetLayoutDirection(Java.Util.Locale locale) { }
    }

    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName)
        {
            var path = Path.Combine(System.AppContext.BaseDirectory, "Assets", fileName);
            return File.OpenRead(path);
        }

        public string[] List(string path)
        {
            var dir = Path.Combine(System.AppContext.BaseDirectory, "Assets", path ?? "");
            if (!Directory.Exists(dir)) return new string[0];
            var names = new List<string>();
            foreach (var e in Directory.GetFileSystemEntries(dir)) names.Add(Path.GetFileName(e));
            return names.ToArray();
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors)
        {
            States = states;
            Colors = colors;
        }

        public int[][] States { get; }
        public int[] Colors { get; }
        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });
        /// <summary>
        /// The state set is ignored here and the last colour is always returned, where Android
        /// returns the colour of the first state spec that matches the given state set.
        /// </summary>
        public int GetColorForState(int[] stateSet, int defaultColor) => Colors != null && Colors.Length > 0 ? Colors[Colors.Length - 1] : defaultColor;
        public int DefaultColor => Colors != null && Colors.Length > 0 ? Colors[Colors.Length - 1] : 0;
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 1f;
        public float ScaledDensity { get; set; } = 1f;
        public int DensityDpi { get; set; } = 160;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Xdpi { get; set; } = 160f;
        public float Ydpi { get; set; } = 160f;
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            var density = metrics?.Density ?? 1f;
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * density;
                case ComplexUnitType.Sp: return value * (metrics?.ScaledDensity ?? 1f);
                // This stub scales points, inches and millimetres by Density × 160, where Android
                // uses the display's Xdpi for these units.
                case ComplexUnitType.Pt: return value * density * 160f / 72f;
                case ComplexUnitType.In: return value * density * 160f;
                case ComplexUnitType.Mm: return value * density * 160f / 25.4f;
                default: return value;
            }
        }
    }

    public static class Log
    {
        /// <summary>
        /// Every level goes to the same debug output with no priority, and 0 is returned, where
        /// Android's Log returns the number of bytes written.
        /// </summary>
        public static int Debug(string tag, string msg) { System.Diagnostics.Debug.WriteLine(tag + ": " + msg); return 0; }
        public static int Info(string tag, string msg) => Debug(tag, msg);
        public static int Warn(string tag, string msg) => Debug(tag, msg);
        public static int Error(string tag, string msg) => Debug(tag, msg);
        public static int Verbose(string tag, string msg) => Debug(tag, msg);
    }
}
