// Stand-in for the Android platform: LayoutInflater, building view trees from the app's layout XML files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Android.Views
{
    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message) { }
        /// <summary>
        /// The inner exception is dropped here, while Android's InflateException keeps it as the
        /// cause.
        /// </summary>
        public InflateException(string message, Exception inner) : base(message) { }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        static readonly string[] FrameworkNamespaces = { "Android.Widget.", "Android.Views.", "Android.Webkit." };
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        static Dictionary<string, Type> allViewTypes;
        static int scannedAssemblies;

        /// <summary>Extra tag → type mappings (e.g. for tags whose name is not a C# type name).</summary>
        public static readonly Dictionary<string, Type> TagTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Raised for every view made from XML, with its attributes (e.g. for a binding layer).</summary>
        public static event Action<View, IAttributeSet> ViewInflated;

        protected LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public static LayoutInflater FromContext(Context context) => From(context);

        public virtual LayoutInflater CloneInContext(Context newContext) => new LayoutInflater(newContext);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>Reads Resources/layout/NAME.xml of the layout id and builds its views.</summary>
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            if ((resource >> 24) == 0x01) return FrameworkLayout(resource, root, attachToRoot);
            var name = AppResources.GetName("layout", resource);
            var path = AppResources.LayoutPath(resource);
            if (path == null)
                throw new Resources.NotFoundException("Layout resource ID #0x" + resource.ToString("x") + (name != null ? " (" + name + ".xml under " + AppResources.Directory + "/layout)" : "") + " not found");
            XElement element;
            try { element = XDocument.Load(path).Root; }
            catch (Exception e) { throw new InflateException("Binary XML file " + name + ".xml: " + e.Message, e); }
            return Inflate(element, root, attachToRoot);
        }

        /// <summary>The framework's list item layouts (android.R.layout.*): text views with id text1 (and text2).</summary>
        View FrameworkLayout(int resource, ViewGroup root, bool attachToRoot)
        {
            View view;
            if (resource == Android.Resource.Layout.SimpleListItem2)
            {
                var box = new Android.Widget.LinearLayout(Context) { Orientation = Android.Widget.Orientation.Vertical };
                box.AddView(new Android.Widget.TextView(Context) { Id = Android.Resource.Id.Text1 });
                box.AddView(new Android.Widget.TextView(Context) { Id = Android.Resource.Id.Text2 });
                view = box;
            }
            else view = new Android.Widget.TextView(Context) { Id = Android.Resource.Id.Text1 };
            var lp = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            if (root != null && attachToRoot) { root.AddView(view, lp); return root; }
            view.LayoutParameters = lp;
            return view;
        }

        public View Inflate(XElement element, ViewGroup root, bool attachToRoot)
        {
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(element, root);
                return root;
            }
            var attrs = Attributes(element);
            var view = CreateView(element, attrs);
            var lp = root != null ? root.GenerateLayoutParams(attrs) : null;
            if (lp != null && !attachToRoot) view.LayoutParameters = lp;
            if (view is ViewGroup group) InflateChildren(element, group);
            view.FinishInflate();
            if (root != null && attachToRoot)
            {
                root.AddView(view, lp);
                return root;
            }
            return view;
        }

        void InflateChildren(XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
            {
                var tag = child.Name.LocalName;
                if (tag == "requestFocus") { parent.RequestFocus(); continue; }
                if (tag == "include")
                {
                    var layoutRef = (string)child.Attribute("layout");
                    var layoutId = AppResources.ReferenceId(layoutRef);
                    var before = parent.ChildCount;
                    Inflate(layoutId, parent, true);
                    if (parent.ChildCount == before + 1)
                    {
                        var included = parent.GetChildAt(before);
                        var attrs = Attributes(child);
                        var id = attrs.Android("id");
                        if (id != null) included.Id = AppResources.ReferenceId(id);
                        var visibility = attrs.Android("visibility");
                        if (visibility != null) included.Visibility = View.ParseVisibility(visibility);
                        if (attrs.Android("layout_width") != null && attrs.Android("layout_height") != null)
                            included.LayoutParameters = parent.GenerateLayoutParams(attrs);
                    }
                    continue;
                }
                Inflate(child, parent, true);
            }
        }

        static XmlAttributeSet Attributes(XElement element)
        {
            var set = new XmlAttributeSet();
            foreach (var a in element.Attributes())
                if (!a.IsNamespaceDeclaration)
                    set.Add(a.Name.NamespaceName, a.Name.LocalName, a.Value);
            return set;
        }

        View CreateView(XElement element, XmlAttributeSet attrs)
        {
            var tag = element.Name.LocalName;
            if (tag == "view") tag = attrs.ClassAttribute ?? tag;
            // A fragment tag becomes an empty FrameLayout here, while Android creates the named
            // fragment and adds its view.
            if (tag == "fragment") tag = "FrameLayout";
            var type = ResolveType(tag) ?? throw new InflateException("Binary XML file: Error inflating class " + tag);
            View view;
            try
            {
                // Android's inflater looks up only the (Context, IAttributeSet) constructor and
                // fails without it; the three-argument and (Context) fallbacks below exist only
                // here.
                var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
                if (ctor != null) view = (View)ctor.Invoke(new object[] { Context, attrs });
                else if ((ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet), typeof(int) })) != null)
                    view = (View)ctor.Invoke(new object[] { Context, attrs, 0 });
                else
                {
                    ctor = type.GetConstructor(new[] { typeof(Context) }) ?? throw new InflateException("Binary XML file: Error inflating class " + tag + ": no (Context, IAttributeSet) constructor");
                    view = (View)ctor.Invoke(new object[] { Context });
                }
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            ViewInflated?.Invoke(view, attrs);
            return view;
        }

        /// <summary>The view type for a layout tag: a framework widget by its simple name, any other class by its full name
        /// (Java package names matched case-insensitively to C# namespaces), or by its class name when that is unique.</summary>
        public static Type ResolveType(string tag)
        {
            lock (typeCache)
            {
                if (TagTypes.TryGetValue(tag, out var mapped)) return mapped;
                if (typeCache.TryGetValue(tag, out var cached)) return cached;
                Type found = null;
                if (!tag.Contains('.'))
                {
                    foreach (var ns in FrameworkNamespaces)
                        if ((found = typeof(View).Assembly.GetType(ns + tag)) != null) break;
                }
                if (found == null)
                {
                    var types = ViewTypes();
                    if (!types.TryGetValue(tag, out found))
                    {
                        var simple = tag.Substring(tag.LastIndexOf('.') + 1);
                        // Matching a bare class name, and ignoring case, are extra here; Android
                        // needs the exact full class name for a tag with a dot.
                        var candidates = types.Values.Distinct().Where(t => string.Equals(t.Name, simple, StringComparison.OrdinalIgnoreCase)).ToList();
                        if (candidates.Count > 1) candidates = candidates.Where(t => t.Assembly != typeof(View).Assembly).ToList();
                        if (candidates.Count == 1) found = candidates[0];
                    }
                }
                if (found != null) typeCache[tag] = found;
                return found;
            }
        }

        static Dictionary<string, Type> ViewTypes()
        {
            var assemblies = Android.Content.Res.AppResources.Assemblies();
            if (allViewTypes != null && assemblies.Length == scannedAssemblies) return allViewTypes;
            var map = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            foreach (var assembly in assemblies)
            {
                if (assembly.IsDynamic) continue;
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                catch (Exception) { continue; }
                foreach (var t in types)
                    if (t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && typeof(View).IsAssignableFrom(t) && t.FullName != null)
                        map[t.FullName.Replace('+', '.')] = t;
            }
            scannedAssemblies = assemblies.Length;
            return allViewTypes = map;
        }
    }
}
