// Stand-in for the Android platform: styled attributes of a view, from its layout XML attributes.
using System;
using System.Globalization;
using Android.Util;

namespace Android.Content.Res
{
    public class TypedArray : Java.Lang.Object
    {
        readonly string[] raw;
        readonly Resources resources;

        public TypedArray(string[] values, Resources resources)
        {
            raw = values ?? new string[0];
            this.resources = resources ?? Resources.System;
        }

        /// <summary>Collects, for each attribute id of <paramref name="attrs"/>, the value the XML attributes give it.</summary>
        internal static TypedArray From(IAttributeSet set, int[] attrs, Resources resources)
        {
            attrs = attrs ?? new int[0];
            var values = new string[attrs.Length];
            if (set != null)
            {
                for (int i = 0; i < attrs.Length; i++)
                {
                    var (name, android) = AppResources.GetAttributeName(attrs[i]);
                    if (name == null) continue;
                    for (int a = 0; a < set.AttributeCount; a++)
                        if (set.GetAttributeName(a) == name && (set.GetAttributeNamespace(a) == XmlAttributeSet.AndroidNamespace) == android)
                            values[i] = set.GetAttributeValue(a);
                }
            }
            return new TypedArray(values, resources);
        }

        public int Length() => raw.Length;
        public int IndexCount => raw.Length;
        public bool HasValue(int index) => Raw(index) != null;

        string Raw(int index) => index >= 0 && index < raw.Length ? raw[index] : null;
        string Value(int index) => AppResources.Resolve(Raw(index));

        public string GetString(int index) => Value(index);
        public string GetText(int index) => Value(index);

        public bool GetBoolean(int index, bool defValue)
        {
            var v = Value(index);
            return v == null ? defValue : v == "true";
        }

        public int GetInt(int index, int defValue)
        {
            var v = Value(index);
            if (v == null) return defValue;
            if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) return i;
            if (v.StartsWith("0x") && int.TryParse(v.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out i)) return i;
            return defValue;
        }

        public int GetInteger(int index, int defValue) => GetInt(index, defValue);

        public float GetFloat(int index, float defValue)
        {
            var v = Value(index);
            return v != null && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defValue;
        }

        public Android.Graphics.Color GetColor(int index, int defValue)
        {
            var v = Value(index);
            return new Android.Graphics.Color(v != null && v.StartsWith("#") ? AppResources.ParseColor(v) : defValue);
        }

        public ColorStateList GetColorStateList(int index)
        {
            var v = Value(index);
            return v != null && v.StartsWith("#") ? ColorStateList.ValueOf(new Android.Graphics.Color(AppResources.ParseColor(v))) : null;
        }

        public Android.Graphics.Drawables.Drawable GetDrawable(int index)
        {
            var raw = Raw(index);
            if (raw == null) return null;
            var v = AppResources.Resolve(raw);
            if (v != null && v.StartsWith("#")) return new Android.Graphics.Drawables.ColorDrawable(new Android.Graphics.Color(AppResources.ParseColor(v)));
            var id = AppResources.ReferenceId(raw);
            return id == 0 ? null : resources.GetDrawableOrNull(id);
        }

        public float GetDimension(int index, float defValue)
        {
            var v = Value(index);
            return v == null || v.StartsWith("@") ? defValue : AppResources.ParseDimension(v, resources.DisplayMetrics.Density);
        }

        public int GetDimensionPixelSize(int index, int defValue)
        {
            var v = Value(index);
            // A small positive value can round to 0 here, where Android returns at least 1 pixel
            // for any non-zero dimension.
            return v == null || v.StartsWith("@") ? defValue : (int)(AppResources.ParseDimension(v, resources.DisplayMetrics.Density) + 0.5f);
        }

        /// <summary>
        /// This stub rounds, where Android truncates an offset toward zero.
        /// </summary>
        public int GetDimensionPixelOffset(int index, int defValue) => GetDimensionPixelSize(index, defValue);

        public int GetResourceId(int index, int defValue)
        {
            var id = AppResources.ReferenceId(Raw(index));
            return id != 0 ? id : defValue;
        }

        /// <summary>
        /// This stub does nothing, where Android returns the array to a pool and any later access
        /// throws.
        /// </summary>
        public void Recycle() { }
    }
}
