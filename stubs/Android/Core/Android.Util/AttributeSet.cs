// Stand-in for the Android platform: Android.Util attribute sets (the XML attributes of a layout element).
using System.Collections.Generic;

namespace Android.Util
{
    public interface IAttributeSet
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
        string GetAttributeNamespace(int index);
    }

    /// <summary>The attributes of one layout XML element: namespace URI, local name and raw value of each.</summary>
    public class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        public const string AndroidNamespace = "http://schemas.android.com/apk/res/android";
        readonly List<(string ns, string name, string value)> attributes = new List<(string, string, string)>();

        public XmlAttributeSet() { }

        public void Add(string namespaceUri, string name, string value) => attributes.Add((namespaceUri ?? "", name, value));
        public int AttributeCount => attributes.Count;
        public string GetAttributeName(int index) => attributes[index].name;
        public string GetAttributeValue(int index) => attributes[index].value;
        public string GetAttributeNamespace(int index) => attributes[index].ns;

        public string GetAttributeValue(string namespaceUri, string name)
        {
            foreach (var a in attributes)
                if (a.name == name && (namespaceUri == null || a.ns == namespaceUri)) return a.value;
            return null;
        }

        public string ClassAttribute => GetAttributeValue("", "class");
    }

    public static class AttributeSetExtensions
    {
        /// <summary>The value of an android: attribute (or an unprefixed one) of the set, or null.</summary>
        public static string Android(this IAttributeSet attrs, string name)
        {
            if (attrs == null) return null;
            for (int i = 0; i < attrs.AttributeCount; i++)
            {
                if (attrs.GetAttributeName(i) != name) continue;
                var ns = attrs.GetAttributeNamespace(i);
                if (string.IsNullOrEmpty(ns) || ns == XmlAttributeSet.AndroidNamespace) return attrs.GetAttributeValue(i);
            }
            return null;
        }
    }
}
