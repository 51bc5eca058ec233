// Stand-in for the Android platform: Android.OS.Bundle, a dictionary of extras.
using System.Collections.Generic;

namespace Android.OS
{
    public interface IParcelable { }

    public class BaseBundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public int Size() => Values.Count;
        public bool IsEmpty => Values.Count == 0;
        public bool ContainsKey(string key) => key != null && Values.ContainsKey(key);
        public void Remove(string key) => Values.Remove(key);
        public void Clear() => Values.Clear();
        public ICollection<string> KeySet() => new List<string>(Values.Keys);
        public Java.Lang.Object Get(string key) => Values.TryGetValue(key, out var v) ? Wrap(v) : null;
        public object GetValue(string key) => Values.TryGetValue(key, out var v) ? v : null;

        static Java.Lang.Object Wrap(object v) => v switch
        {
            null => null,
            Java.Lang.Object o => o,
            string s => new Java.Lang.String(s),
            int i => new Java.Lang.Integer(i),
            bool b => new Java.Lang.Boolean(b),
            _ => new Java.Lang.String(v.ToString()),
        };

        T GetOr<T>(string key, T fallback) => key != null && Values.TryGetValue(key, out var v) && v is T t ? t : fallback;

        public void PutString(string key, string value) => Values[key] = value;
        public void PutInt(string key, int value) => Values[key] = value;
        public void PutLong(string key, long value) => Values[key] = value;
        public void PutBoolean(string key, bool value) => Values[key] = value;
        public void PutDouble(string key, double value) => Values[key] = value;
        public void PutFloat(string key, float value) => Values[key] = value;
        public string GetString(string key) => GetOr<string>(key, null);
        public string GetString(string key, string defaultValue) => GetOr(key, defaultValue);
        public int GetInt(string key) => GetOr(key, 0);
        public int GetInt(string key, int defaultValue) => GetOr(key, defaultValue);
        public long GetLong(string key) => GetOr(key, 0L);
        public long GetLong(string key, long defaultValue) => GetOr(key, defaultValue);
        public bool GetBoolean(string key) => GetOr(key, false);
        public bool GetBoolean(string key, bool defaultValue) => GetOr(key, defaultValue);
        public double GetDouble(string key) => GetOr(key, 0d);
        public double GetDouble(string key, double defaultValue) => GetOr(key, defaultValue);
        public float GetFloat(string key) => GetOr(key, 0f);
        public float GetFloat(string key, float defaultValue) => GetOr(key, defaultValue);
    }

    public class Bundle : BaseBundle, IParcelable
    {
        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other.Values) Values[kv.Key] = kv.Value; }

        public void PutParcelable(string key, IParcelable value) => Values[key] = value;
        public IParcelable GetParcelable(string key) => GetValue(key) as IParcelable;
        public void PutBundle(string key, Bundle value) => Values[key] = value;
        public Bundle GetBundle(string key) => GetValue(key) as Bundle;
        public void PutAll(Bundle other) { if (other != null) foreach (var kv in other.Values) Values[kv.Key] = kv.Value; }
        public void PutStringArrayList(string key, IList<string> value) => Values[key] = value;
        public IList<string> GetStringArrayList(string key) => GetValue(key) as IList<string>;
        public void PutStringArray(string key, string[] value) => Values[key] = value;
        public string[] GetStringArray(string key) => GetValue(key) as string[];
        public void PutSerializable(string key, object value) => Values[key] = value;
        public void PutCharSequence(string key, Java.Lang.ICharSequence value) => Values[key] = value;
        public void PutIntArray(string key, int[] value) => Values[key] = value;
        public int[] GetIntArray(string key) => GetValue(key) as int[];
    }
}
