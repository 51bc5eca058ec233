// Stand-in for the Android platform: the resource table that aapt would build, read here from the app's
// generated Resource class (by reflection) and its Resources/values/*.xml and Resources/layout/*.xml files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Content.Res
{
    public static class AppResources
    {
        static Type resourceClass;
        static string directory;
        static Dictionary<string, Dictionary<string, Dictionary<string, string>>> values;
        static readonly Dictionary<string, int> syntheticIds = new Dictionary<string, int>();
        static readonly Dictionary<int, string> syntheticNames = new Dictionary<int, string>();
        static int nextSyntheticId = 0x7e000001;
        static readonly object gate = new object();

        /// <summary>The app's generated Resource class; found by scanning the loaded assemblies when not set.</summary>
        public static Type ResourceClass
        {
            get
            {
                if (resourceClass == null)
                    resourceClass = FindResourceClass();
                return resourceClass;
            }
            set { resourceClass = value; }
        }

        /// <summary>The app's Resources folder (holding layout/ and values/); by default under AppContext.BaseDirectory.</summary>
        public static string Directory
        {
            get
            {
                if (directory == null)
                {
                    var env = Environment.GetEnvironmentVariable("ANDROID_RESOURCES_DIR");
                    var candidates = new[] { env, Path.Combine(AppContext.BaseDirectory, "Resources"), AppContext.BaseDirectory };
                    directory = candidates.FirstOrDefault(c => !string.IsNullOrEmpty(c) && System.IO.Directory.Exists(Path.Combine(c, "layout")))
                        ?? Path.Combine(AppContext.BaseDirectory, "Resources");
                }
                return directory;
            }
            set { directory = value; values = null; }
        }

        static bool referencesLoaded;

        /// <summary>The loaded assemblies, after loading (once) those the program references, directly or not, so that the
        /// app's classes can be found by name before anything has touched them.</summary>
        public static Assembly[] Assemblies()
        {
            if (!referencesLoaded)
            {
                referencesLoaded = true;
                var seen = new HashSet<string>();
                var pending = new Stack<Assembly>();
                var entry = Assembly.GetEntryAssembly();
                if (entry != null) pending.Push(entry);
                // the app's assemblies ship next to the program, as they do in the APK
                foreach (var file in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                {
                    var name = System.IO.Path.GetFileNameWithoutExtension(file);
                    if (name.StartsWith("System") || name.StartsWith("Microsoft") || !seen.Add(name)) continue;
                    try { pending.Push(Assembly.Load(new AssemblyName(name))); }
                    catch (Exception) { }
                }
                while (pending.Count > 0)
                {
                    foreach (var name in pending.Pop().GetReferencedAssemblies())
                    {
                        if (name.Name.StartsWith("System") || name.Name.StartsWith("Microsoft") || name.Name == "netstandard" || name.Name == "mscorlib" || !seen.Add(name.Name)) continue;
                        try { pending.Push(Assembly.Load(name)); }
                        catch (Exception) { }
                    }
                }
            }
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        static Type FindResourceClass()
        {
            foreach (var assembly in Assemblies())
            {
                if (assembly == typeof(AppResources).Assembly || assembly.IsDynamic) continue;
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                    if (t.Name == "Resource" && t.Namespace != "Android" && t.GetNestedType("Id") != null && t.GetNestedType("Layout") != null)
                        return t;
            }
            return null;
        }

        /// <summary>Maps an Android resource type name ("id", "dimen", …) to the nested class of the generated Resource class.</summary>
        static string NestedName(string kind)
        {
            switch (kind)
            {
                case "id": return "Id";
                case "layout": return "Layout";
                case "drawable": return "Drawable";
                case "mipmap": return "Mipmap";
                case "color": return "Color";
                case "dimen": return "Dimension";
                case "string": return "String";
                case "style": return "Style";
                case "styleable": return "Styleable";
                case "attr": return "Attribute";
                case "xml": return "Xml";
                case "anim": return "Animation";
                case "font": return "Font";
                case "integer": return "Integer";
                case "bool": return "Boolean";
                case "array": return "Array";
                default: return kind;
            }
        }

        static FieldInfo Field(string kind, string name)
        {
            var nested = ResourceClass?.GetNestedType(NestedName(kind), BindingFlags.Public | BindingFlags.NonPublic);
            return nested?.GetField(name, BindingFlags.Public | BindingFlags.Static);
        }

        /// <summary>The id of a resource by its type and name, 0 when the app has none.</summary>
        public static int GetId(string kind, string name)
        {
            if (string.IsNullOrEmpty(name)) return 0;
            var f = Field(kind, name);
            if (f != null && f.GetValue(null) is int id) return id;
            return 0;
        }

        /// <summary>The id for an "@+id/name": the app's Resource.Id value, or a stable made-up one when the app's class lacks it.</summary>
        public static int GetOrCreateId(string name)
        {
            var id = GetId("id", name);
            if (id != 0) return id;
            lock (gate)
            {
                if (!syntheticIds.TryGetValue(name, out id))
                {
                    // An @+id name missing from the generated class gets an id counted up from
                    // 0x7e000001 in the order names are first asked for, so its value depends on
                    // call order, unlike the fixed ids a build assigns.
                    id = nextSyntheticId++;
                    syntheticIds[name] = id;
                    syntheticNames[id] = name;
                }
                return id;
            }
        }

        static readonly Dictionary<string, Dictionary<int, string>> names = new Dictionary<string, Dictionary<int, string>>();
        static Dictionary<int, (string name, bool android)> attrNames;

        /// <summary>The name of a resource id within a kind ("id", "layout", …), or null.</summary>
        public static string GetName(string kind, int id)
        {
            if (id == 0) return null;
            lock (gate)
            {
                if (kind == "id" && syntheticNames.TryGetValue(id, out var synthetic)) return synthetic;
                if (!names.TryGetValue(kind, out var map))
                {
                    map = new Dictionary<int, string>();
                    var nested = ResourceClass?.GetNestedType(NestedName(kind), BindingFlags.Public | BindingFlags.NonPublic);
                    if (nested != null)
                        foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                            if (f.FieldType == typeof(int) && !map.ContainsKey((int)f.GetValue(null)))
                                map[(int)f.GetValue(null)] = f.Name;
                    if (ResourceClass != null) names[kind] = map;
                }
                return map.TryGetValue(id, out var name) ? name : null;
            }
        }

        /// <summary>The attribute name of an attribute id as the styleable arrays name it (X_android_text → "text", android),
        /// the app's Resource.Attribute, or the framework's android.R.attr.</summary>
        public static (string name, bool android) GetAttributeName(int id)
        {
            lock (gate)
            {
                if (attrNames == null)
                {
                    var map = new Dictionary<int, (string, bool)>();
                    foreach (var f in typeof(Android.Resource.Attribute).GetFields(BindingFlags.Public | BindingFlags.Static))
                        map[(int)f.GetValue(null)] = (char.ToLowerInvariant(f.Name[0]) + f.Name.Substring(1), true);
                    var styleable = ResourceClass?.GetNestedType("Styleable", BindingFlags.Public | BindingFlags.NonPublic);
                    if (styleable != null)
                    {
                        var fields = styleable.GetFields(BindingFlags.Public | BindingFlags.Static);
                        foreach (var array in fields)
                        {
                            if (!(array.GetValue(null) is int[] ids)) continue;
                            foreach (var f in fields)
                            {
                                if (f.FieldType != typeof(int) || !f.Name.StartsWith(array.Name + "_")) continue;
                                var index = (int)f.GetValue(null);
                                if (index < 0 || index >= ids.Length || map.ContainsKey(ids[index])) continue;
                                var suffix = f.Name.Substring(array.Name.Length + 1);
                                map[ids[index]] = suffix.StartsWith("android_") ? (suffix.Substring(8), true) : (suffix, false);
                            }
                        }
                    }
                    if (ResourceClass != null) attrNames = map;
                    else return map.TryGetValue(id, out var early) ? early : (GetName("attr", id), false);
                }
                if (attrNames.TryGetValue(id, out var found)) return found;
            }
            return (GetName("attr", id), false);
        }

        /// <summary>The kind and name of any resource id ("drawable", "ic_x").</summary>
        public static (string kind, string name) Find(int id)
        {
            foreach (var kind in new[] { "string", "color", "dimen", "drawable", "mipmap", "layout", "id", "integer", "bool", "style", "xml" })
            {
                var n = GetName(kind, id);
                if (n != null) return (kind, n);
            }
            return (null, null);
        }

        public static int[] GetStyleable(string name)
        {
            var f = Field("styleable", name);
            return f?.GetValue(null) as int[];
        }

        /// <summary>The layout XML file of a layout id (Resources/layout/name.xml), or null.</summary>
        public static string LayoutPath(int layoutId)
        {
            var name = GetName("layout", layoutId);
            if (name == null) return null;
            var path = Path.Combine(Directory, "layout", name + ".xml");
            return File.Exists(path) ? path : null;
        }

        /// <summary>The entries of one values folder ("values", "values-es"), by kind and name.</summary>
        static Dictionary<string, Dictionary<string, string>> Values(string folderName)
        {
            lock (gate)
            {
                if (values == null) values = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
                if (values.TryGetValue(folderName, out var loaded)) return loaded;
                var all = new Dictionary<string, Dictionary<string, string>>();
                var folder = Path.Combine(Directory, folderName);
                if (System.IO.Directory.Exists(folder))
                {
                    foreach (var file in System.IO.Directory.GetFiles(folder, "*.xml"))
                    {
                        XDocument doc;
                        // An unreadable XML file is skipped without notice here, where the Android
                        // build stops with an error.
                        try { doc = XDocument.Load(file); } catch (Exception) { continue; }
                        foreach (var e in doc.Root?.Elements() ?? Enumerable.Empty<XElement>())
                        {
                            var name = (string)e.Attribute("name");
                            if (name == null) continue;
                            var kind = e.Name.LocalName == "item" ? ((string)e.Attribute("type") ?? "item") : e.Name.LocalName;
                            if (!all.TryGetValue(kind, out var map)) all[kind] = map = new Dictionary<string, string>();
                            // The value is only trimmed here, while Android also collapses inner
                            // whitespace and processes escapes and quotes in strings; a
                            // string-array or style entry gives its children's text run together
                            // rather than a list of items.
                            map[name] = e.Value.Trim();
                        }
                    }
                }
                values[folderName] = all;
                return all;
            }
        }

        /// <summary>The raw value of a values/*.xml entry ("string", "color", "dimen", …), references followed; as on Android, an
        /// entry of the locale's language folder (values-es) is taken over values/, which holds the rest. Without a locale, the
        /// app's configuration's (Resources.System, which every context shares here).</summary>
        public static string GetValue(string kind, string name, Java.Util.Locale locale = null)
        {
            var language = (locale ?? Resources.System.Configuration.Locale)?.Language;
            for (int depth = 0; depth < 10 && name != null; depth++)
            {
                string raw = null;
                // Only the plain language folder is tried before values/, while Android also picks
                // region-qualified folders such as values-es-rMX and other qualifiers.
                foreach (var folder in string.IsNullOrEmpty(language) ? new[] { "values" } : new[] { "values-" + language, "values" })
                    if (Values(folder).TryGetValue(kind, out var map) && map.TryGetValue(name, out raw)) break;
                if (raw == null) return null;
                if (raw.StartsWith("@") && raw.Contains("/"))
                {
                    var slash = raw.IndexOf('/');
                    kind = raw.Substring(1, slash - 1).TrimStart('+');
                    name = raw.Substring(slash + 1);
                    continue;
                }
                return raw;
            }
            return null;
        }

        /// <summary>Resolves an attribute value: "@string/x", "@color/x", "@dimen/x" are looked up; anything else is returned as it is.</summary>
        public static string Resolve(string raw)
        {
            if (raw == null || !raw.StartsWith("@") || !raw.Contains("/")) return raw;
            var slash = raw.IndexOf('/');
            var kind = raw.Substring(1, slash - 1).TrimStart('+');
            // Framework references such as @android:string/ok resolve to null here, while Android
            // returns the framework's value.
            if (kind.StartsWith("android:")) return null;
            return GetValue(kind, raw.Substring(slash + 1)) ?? raw;
        }

        /// <summary>The resource id an attribute value names ("@drawable/x" → Resource.Drawable.x).</summary>
        public static int ReferenceId(string raw)
        {
            if (raw == null || !raw.StartsWith("@") || !raw.Contains("/")) return 0;
            var slash = raw.IndexOf('/');
            var kind = raw.Substring(1, slash - 1).TrimStart('+');
            var name = raw.Substring(slash + 1);
            return kind == "id" ? GetOrCreateId(name) : GetId(kind, name);
        }

        public static float ParseDimension(string raw, float density = 1f)
        {
            if (string.IsNullOrEmpty(raw)) return 0;
            raw = raw.Trim();
            var unit = new string(raw.Reverse().TakeWhile(char.IsLetter).Reverse().ToArray());
            var number = raw.Substring(0, raw.Length - unit.Length);
            if (!float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out var value)) return 0;
            switch (unit)
            {
                case "dp":
                case "dip":
                // Here sp scales by density alone, so the user's font scale is ignored, while
                // Android multiplies sp by scaledDensity; for example, 14sp at density 2 gives 28.
                case "sp": return value * density;
                // Here pt, in and mm take density × 160 as the screen's dpi, while Android uses
                // the display's actual xdpi; for example, 1in at density 2 gives 320.
                case "pt": return value * density * 160f / 72f;
                case "in": return value * density * 160f;
                case "mm": return value * density * 160f / 25.4f;
                default: return value;
            }
        }

        /// <summary>Parses "#RGB", "#ARGB", "#RRGGBB", "#AARRGGBB" into an ARGB int.</summary>
        public static int ParseColor(string raw)
        {
            if (string.IsNullOrEmpty(raw) || raw[0] != '#') return 0;
            var hex = raw.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v)) return 0;
            if (hex.Length == 6) v |= 0xFF000000;
            return unchecked((int)v);
        }
    }
}
