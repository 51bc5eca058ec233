// Stand-in for the Android platform: Android.Runtime (JNI plumbing kept only as plain types).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Java.Lang;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Empty here; in Xamarin.Android it refreshes the app's generated resource id values.
        /// </summary>
        public static void UpdateIdValues() { }
    }

    public static class CharSequence
    {
        public static ICharSequence[] ArrayFromStringArray(string[] values) =>
            values?.Select(v => (ICharSequence)new Java.Lang.String(v)).ToArray();

        public static string[] ArrayToStringArray(ICharSequence[] values) =>
            values?.Select(v => v?.ToString()).ToArray();
    }

    public class JavaList : Java.Lang.Object, IList
    {
        readonly List<object> items = new List<object>();
        public JavaList() { }
        public JavaList(IEnumerable items) { foreach (var i in items) this.items.Add(i); }
        public object this[int index] { get => items[index]; set => items[index] = value; }
        public bool IsFixedSize => false;
        public bool IsReadOnly => false;
        public int Count => items.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => items;
        public int Add(object value) { items.Add(value); return items.Count - 1; }
        public void Clear() => items.Clear();
        public bool Contains(object value) => items.Contains(value);
        public void CopyTo(System.Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
        public int IndexOf(object value) => items.IndexOf(value);
        public void Insert(int index, object value) => items.Insert(index, value);
        public void Remove(object value) => items.Remove(value);
        public void RemoveAt(int index) => items.RemoveAt(index);
    }

    public class JavaList<T> : JavaList, IList<T>
    {
        public JavaList() { }
        public JavaList(IEnumerable<T> items) : base(items) { }
        public new T this[int index] { get => (T)base[index]; set => base[index] = value; }
        public void Add(T item) => base.Add(item);
        public bool Contains(T item) => base.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) { for (int i = 0; i < Count; i++) array[arrayIndex + i] = this[i]; }
        public int IndexOf(T item) => base.IndexOf(item);
        public void Insert(int index, T item) => base.Insert(index, item);
        public bool Remove(T item) { var i = IndexOf(item); if (i < 0) return false; RemoveAt(i); return true; }
        public new IEnumerator<T> GetEnumerator() { foreach (var o in (IEnumerable)this) yield return (T)o; }
        IEnumerator IEnumerable.GetEnumerator() => base.GetEnumerator();
    }
}
