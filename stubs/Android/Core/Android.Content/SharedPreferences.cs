// Stand-in for the Android platform: shared preferences kept in a file under the app's data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        float GetFloat(string key, float defValue);
        bool Contains(string key);
        IDictionary<string, object> All { get; }
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    /// <summary>One preferences file (shared_prefs/NAME.xml under Context.DataRoot), loaded once and written on commit.</summary>
    public sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly string path;

        SharedPreferences(string path)
        {
            this.path = path;
            if (!File.Exists(path)) return;
            try
            {
                foreach (var e in XDocument.Load(path).Root.Elements())
                {
                    var key = (string)e.Attribute("name");
                    var v = (string)e.Attribute("value");
                    switch (e.Name.LocalName)
                    {
                        case "string": values[key] = e.Value; break;
                        case "boolean": values[key] = v == "true"; break;
                        case "int": values[key] = int.Parse(v, CultureInfo.InvariantCulture); break;
                        case "long": values[key] = long.Parse(v, CultureInfo.InvariantCulture); break;
                        case "float": values[key] = float.Parse(v, CultureInfo.InvariantCulture); break;
                    }
                }
            }
            catch (Exception) { values.Clear(); }
        }

        public static SharedPreferences Open(string name)
        {
            var path = Path.Combine(Context.DataRoot, "shared_prefs", (name ?? "default") + ".xml");
            lock (open)
            {
                if (!open.TryGetValue(path, out var prefs)) open[path] = prefs = new SharedPreferences(path);
                return prefs;
            }
        }

        T Get<T>(string key, T defValue)
        {
            // A stored value of another type gives defValue here, whereas Android throws
            // ClassCastException when the key holds a different type.
            lock (values) return key != null && values.TryGetValue(key, out var v) && v is T t ? t : defValue;
        }

        public string GetString(string key, string defValue) => Get(key, defValue);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
        public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object>(values); } }
        public ISharedPreferencesEditor Edit() => new Editor(this);

        void Save()
        {
            XElement root;
            lock (values)
                root = new XElement("map", values.Select(kv => kv.Value switch
                {
                    string s => new XElement("string", new XAttribute("name", kv.Key), s),
                    bool b => new XElement("boolean", new XAttribute("name", kv.Key), new XAttribute("value", b ? "true" : "false")),
                    int i => new XElement("int", new XAttribute("name", kv.Key), new XAttribute("value", i.ToString(CultureInfo.InvariantCulture))),
                    long l => new XElement("long", new XAttribute("name", kv.Key), new XAttribute("value", l.ToString(CultureInfo.InvariantCulture))),
                    float f => new XElement("float", new XAttribute("name", kv.Key), new XAttribute("value", f.ToString("R", CultureInfo.InvariantCulture))),
                    _ => null,
                }));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var temp = path + ".tmp";
            root.Save(temp);
            File.Move(temp, path, true);
        }

        sealed class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            bool clear;

            public Editor(SharedPreferences prefs) { this.prefs = prefs; }

            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor Remove(string key) => Put(key, null);
            public ISharedPreferencesEditor Clear() { clear = true; return this; }

            public bool Commit()
            {
                lock (prefs.values)
                {
                    if (clear) prefs.values.Clear();
                    foreach (var kv in changes)
                        if (kv.Value == null) prefs.values.Remove(kv.Key);
                        else prefs.values[kv.Key] = kv.Value;
                    changes.Clear();
                    clear = false;
                }
                try { prefs.Save(); return true; }
                catch (IOException) { return false; }
            }

            /// <summary>
            /// Android's apply commits to memory at once and writes the file in the background;
            /// here it writes synchronously through Commit and drops the result.
            /// </summary>
            public void Apply() => Commit();
        }
    }
}
