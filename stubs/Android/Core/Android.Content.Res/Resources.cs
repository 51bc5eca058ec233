// Stand-in for the Android platform: Android.Content.Res.Resources, answering from the app's resources.
using System;
using System.Globalization;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        static Resources system;

        public Resources() { }

        internal Resources(Resources source, Configuration configuration)
        {
            DisplayMetrics = source?.DisplayMetrics ?? new DisplayMetrics();
            Configuration = configuration ?? new Configuration();
        }

        public static Resources System => system ?? (system = new Resources());

        public DisplayMetrics DisplayMetrics { get; private set; } = new DisplayMetrics();
        public Configuration Configuration { get; private set; } = new Configuration();

        public void UpdateConfiguration(Configuration config, DisplayMetrics metrics)
        {
            // The metrics argument is ignored in this stub; Android also applies the given display
            // metrics.
            if (config != null) Configuration = config;
        }

        /// <summary>The id of a named resource; a numeric name is that number; 0 when there is none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (string.IsNullOrEmpty(name)) return 0;
            if (int.TryParse(name, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number)) return number;
            // Framework resources are never found here, where Android looks the name up in the
            // system package.
            if (defPackage == "android") return 0;
            var kind = defType;
            var colon = name.IndexOf(':');
            if (colon >= 0) name = name.Substring(colon + 1);
            var slash = name.IndexOf('/');
            if (slash >= 0) { kind = name.Substring(0, slash).TrimStart('@'); name = name.Substring(slash + 1); }
            return AppResources.GetId(kind, name);
        }

        public string GetResourceEntryName(int id) => AppResources.Find(id).name ?? throw new NotFoundException();
        public string GetResourceName(int id) => AppResources.Find(id) is var r && r.name != null ? r.kind + "/" + r.name : throw new NotFoundException();

        public string GetString(int id)
        {
            var name = AppResources.GetName("string", id);
            return (name == null ? null : AppResources.GetValue("string", name, Configuration.Locale)) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
        }

        public string GetString(int id, params Java.Lang.Object[] formatArgs)
        {
            var format = GetString(id);
            return JavaFormat.Format(format, formatArgs);
        }

        public string GetText(int id) => GetString(id);

        public float GetDimension(int id)
        {
            var name = AppResources.GetName("dimen", id);
            var raw = name == null ? null : AppResources.GetValue("dimen", name);
            if (raw == null) throw new NotFoundException("Dimension resource ID #0x" + id.ToString("x"));
            return AppResources.ParseDimension(raw, DisplayMetrics.Density);
        }

        public int GetDimensionPixelSize(int id)
        {
            var v = GetDimension(id);
            var px = (int)(v + 0.5f);
            // Negative values round toward zero here (−2.7 gives −2 and −0.3 gives 0), where
            // Android rounds away from zero and gives at least −1 for any non-zero value.
            return px == 0 && v > 0 ? 1 : px;
        }

        public int GetDimensionPixelOffset(int id) => (int)GetDimension(id);

        /// <summary>The ARGB value of a color resource.</summary>
        public int GetColorValue(int id)
        {
            switch (id)
            {
                case Android.Resource.Color.White: return unchecked((int)0xFFFFFFFF);
                case Android.Resource.Color.Black: return unchecked((int)0xFF000000);
                case Android.Resource.Color.Transparent: return 0;
            }
            var name = AppResources.GetName("color", id);
            var raw = name == null ? null : AppResources.GetValue("color", name);
            if (raw == null) throw new NotFoundException("Color resource ID #0x" + id.ToString("x"));
            return AppResources.ParseColor(raw);
        }

        public Android.Graphics.Color GetColor(int id) => new Android.Graphics.Color(GetColorValue(id));
        /// <summary>
        /// The theme argument is ignored here, where Android resolves theme attributes through it.
        /// </summary>
        public Android.Graphics.Color GetColor(int id, Theme theme) => GetColor(id);
        public ColorStateList GetColorStateList(int id) => ColorStateList.ValueOf(GetColor(id));
        public ColorStateList GetColorStateList(int id, Theme theme) => GetColorStateList(id);

        /// <summary>A drawable resource: a colour drawable when it names a colour, else a drawable that keeps the resource name.</summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => GetDrawableOrNull(id) ?? throw new NotFoundException("Drawable resource ID #0x" + id.ToString("x"));
        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);

        internal Android.Graphics.Drawables.Drawable GetDrawableOrNull(int id)
        {
            var (kind, name) = AppResources.Find(id);
            if (name == null) return null;
            var raw = AppResources.GetValue(kind == "color" ? "color" : "drawable", name);
            if (raw != null && raw.StartsWith("#"))
                return new Android.Graphics.Drawables.ColorDrawable(new Android.Graphics.Color(AppResources.ParseColor(raw))) { ResourceName = name };
            // a <shape> drawable inflates to a GradientDrawable, as on Android; anything else is a blank bitmap
            var file = global::System.IO.Path.Combine(AppResources.Directory, "drawable", name + ".xml");
            if (global::System.IO.File.Exists(file) && global::System.Xml.Linq.XDocument.Load(file).Root?.Name.LocalName == "shape")
                return new Android.Graphics.Drawables.GradientDrawable { ResourceName = name };
            return new Android.Graphics.Drawables.BitmapDrawable { ResourceName = name };
        }

        public int GetInteger(int id)
        {
            var name = AppResources.GetName("integer", id);
            var raw = name == null ? null : AppResources.GetValue("integer", name);
            return raw != null && int.TryParse(raw, out var v) ? v : throw new NotFoundException();
        }

        public bool GetBoolean(int id)
        {
            var name = AppResources.GetName("bool", id);
            // An unknown id gives false here, where Android throws NotFoundException.
            return AppResources.GetValue("bool", name ?? "") == "true";
        }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException() { }
            public NotFoundException(string message) : base(message) { }
        }

        public class Theme : Java.Lang.Object
        {
        }
    }

    /// <summary>String.format-style formatting of %s/%d/%1$s patterns over .NET values.</summary>
    internal static class JavaFormat
    {
        public static string Format(string format, object[] args)
        {
            if (format == null) return null;
            if (args == null || args.Length == 0) return format;
            var sb = new global::System.Text.StringBuilder();
            int next = 0;
            for (int i = 0; i < format.Length; i++)
            {
                var c = format[i];
                if (c != '%' || i + 1 >= format.Length) { sb.Append(c); continue; }
                if (format[i + 1] == '%') { sb.Append('%'); i++; continue; }
                int j = i + 1, index = -1;
                int digits = j;
                while (digits < format.Length && char.IsDigit(format[digits])) digits++;
                if (digits < format.Length && format[digits] == '$' && digits > j) { index = int.Parse(format.Substring(j, digits - j)) - 1; j = digits + 1; }
                while (j < format.Length && !char.IsLetter(format[j])) j++;
                if (j >= format.Length) { sb.Append(c); continue; }
                var arg = index >= 0 ? (index < args.Length ? args[index] : null) : (next < args.Length ? args[next++] : null);
                sb.Append(arg?.ToString());
                i = j;
            }
            return sb.ToString();
        }
    }
}
