// Stand-in for the phone: reads the app's AndroidManifest.xml, creates its Application, starts the launcher
// Activity, runs the UI thread, and takes one command a line from standard input, printing the screen after each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    public static class Phone
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        static Dictionary<int, string> idNames;

        /// <summary>Starts the app as Android would: the manifest's Application, then its launcher Activity.</summary>
        public static Activity Start(string manifestPath = null)
        {
            manifestPath = manifestPath ?? Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
            var manifest = XDocument.Load(manifestPath);
            var app = manifest.Root.Element("application");
            var launcher = app.Elements("activity").First(a => a.Descendants("category")
                .Any(c => (string)c.Attribute(AndroidNs + "name") == "android.intent.category.LAUNCHER"));
            var package = (string)manifest.Root.Attribute("package");
            if (package != null) ActivityHost.PackageName = package;

            Looper.PrepareMainLooper();
            ActivityHost.StartApplication(FindType((string)app.Attribute(AndroidNs + "name")));
            var activity = ActivityHost.Launch(new Intent(Application.Context, FindType((string)launcher.Attribute(AndroidNs + "name"))));
            Settle();
            return activity;
        }

        static Type FindType(string name)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                ?? Assembly.Load("MivaLin").GetType(name);
            return type ?? throw new InvalidOperationException("manifest names an unknown class: " + name);
        }

        /// <summary>Runs the UI thread until it has been idle for a short while (async work coming back to it included).</summary>
        public static void Settle(int quietMs = 300, int maxMs = 20000)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            var quiet = System.Diagnostics.Stopwatch.StartNew();
            while (quiet.ElapsedMilliseconds < quietMs && watch.ElapsedMilliseconds < maxMs)
            {
                if (ActivityHost.PumpUntilIdle() > 0) quiet.Restart();
                else System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>Runs one command line; returns false for quit.</summary>
        public static bool Run(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return true;
            var arg = parts.Length > 1 ? parts[1] : null;
            switch (parts[0])
            {
                case "quit": return false;
                case "screen": break;
                case "tap": Find(arg).PerformClick(); break;
                case "longtap": Find(arg).PerformLongClick(); break;
                case "touch":
                    var view = Find(arg);
                    view.DispatchTouchEvent(MotionEvent.Obtain(MotionEventActions.Down, 1, 1));
                    view.DispatchTouchEvent(MotionEvent.Obtain(MotionEventActions.Up, 1, 1));
                    break;
                case "type": ((TextView)Find(arg)).Text = parts.Length > 2 ? parts[2] : ""; break;
                case "scan": com.mivalin.devices.standin.HostDevices.Scan(arg); break;
                case "weigh": com.mivalin.devices.standin.HostDevices.Weigh(int.Parse(arg)); break;
                case "swipe": Swipe(arg, parts.Length > 2 ? parts[2] : "left"); break;
                case "back": ActivityHost.PressBack(); break;
                case "wait": ActivityHost.Pump(TimeSpan.FromMilliseconds(int.Parse(arg))); break;
                default: Console.WriteLine("unknown command: " + parts[0]); return true;
            }
            Settle();
            return true;
        }

        static void Swipe(string arg, string direction)
        {
            var view = Find(arg);
            var child = view;
            while (child.Parent is View parent && !(parent is RecyclerView)) child = parent;
            var list = view as RecyclerView ?? child.Parent as RecyclerView ?? throw new InvalidOperationException(arg + " is not in a list");
            int position = view is RecyclerView ? Index(arg) - 1 : list.GetChildAdapterPosition(child);
            list.PerformSwipe(position, direction == "right" ? Android.Support.V7.Widget.Helper.ItemTouchHelper.Right : Android.Support.V7.Widget.Helper.ItemTouchHelper.Left);
        }

        static int Index(string arg) => arg.Contains('#') ? int.Parse(arg.Substring(arg.IndexOf('#') + 1)) : 1;

        /// <summary>The N-th (ID#N, from 1) view with that id name: in the top dialog, else the top popup, else the current screen.</summary>
        public static View Find(string arg)
        {
            var name = arg.Contains('#') ? arg.Substring(0, arg.IndexOf('#')) : arg;
            var found = Roots().Select(root => All(root).Where(v => IdName(v.Id) == name && v.Visibility != ViewStates.Gone).ToList())
                .FirstOrDefault(list => list.Count > 0);
            var n = Index(arg);
            if (found == null || found.Count < n) throw new InvalidOperationException("no view " + arg + " on the screen");
            return found[n - 1];
        }

        static IEnumerable<View> Roots()
        {
            foreach (var d in ActivityHost.Dialogs.AsEnumerable().Reverse()) yield return d.Window.DecorView;
            foreach (var p in ActivityHost.Popups.AsEnumerable().Reverse()) if (p.ContentView != null) yield return p.ContentView;
            if (ActivityHost.Current != null) yield return ActivityHost.Current.Window.DecorView;
        }

        static IEnumerable<View> All(View view)
        {
            yield return view;
            if (view is ViewGroup group && view.Visibility != ViewStates.Gone)
                for (int i = 0; i < group.ChildCount; i++)
                    foreach (var v in All(group.GetChildAt(i))) yield return v;
        }

        public static string IdName(int id)
        {
            if (id == 0) return null;
            if (idNames == null)
            {
                idNames = new Dictionary<int, string>();
                foreach (var type in new[] { typeof(Android.Resource.Id), Android.Content.Res.AppResources.ResourceClass?.GetNestedType("Id") })
                    foreach (var f in type?.GetFields(BindingFlags.Public | BindingFlags.Static) ?? new FieldInfo[0])
                        if (f.FieldType == typeof(int)) idNames[(int)f.GetValue(null)] = char.ToLowerInvariant(f.Name[0]) == f.Name[0] || type != typeof(Android.Resource.Id) ? f.Name : char.ToLowerInvariant(f.Name[0]) + f.Name.Substring(1);
            }
            return idNames.TryGetValue(id, out var name) ? name : id.ToString();
        }

        /// <summary>The screen: the current Activity's view tree, open dialogs and popups, and the toasts shown since last time.</summary>
        public static string Screen()
        {
            var text = new StringBuilder();
            var current = ActivityHost.Current;
            text.AppendLine("== " + (current == null ? "(no activity)" : current.GetType().Name));
            if (current != null) Print(current.Window.DecorView, 1, text);
            foreach (var d in ActivityHost.Dialogs)
            {
                text.AppendLine("== dialog " + d);
                Print(d.Window.DecorView, 1, text);
            }
            foreach (var p in ActivityHost.Popups)
            {
                text.AppendLine("== popup");
                if (p.ContentView != null) Print(p.ContentView, 1, text);
            }
            foreach (var t in ActivityHost.Toasts) text.AppendLine("== toast \"" + t.Text + "\"");
            ActivityHost.ClearToasts();
            return text.ToString();
        }

        static void Print(View view, int depth, StringBuilder text)
        {
            var line = new StringBuilder(new string(' ', depth * 2)).Append(view.GetType().Name);
            if (view.Id != 0) line.Append(" #").Append(IdName(view.Id));
            if (view is TextView tv && !string.IsNullOrEmpty(tv.Text)) line.Append(" \"").Append(tv.Text.Replace("\n", "\\n")).Append('"');
            if (view.Visibility != ViewStates.Visible) line.Append(" [").Append(view.Visibility.ToString().ToLowerInvariant()).Append(']');
            if (view is CompoundButton cb && cb.Checked) line.Append(" [checked]");
            if (!view.Enabled) line.Append(" [disabled]");
            text.AppendLine(line.ToString());
            if (view is ViewGroup group && view.Visibility != ViewStates.Gone)
                for (int i = 0; i < group.ChildCount; i++) Print(group.GetChildAt(i), depth + 1, text);
        }

        public static int Main(string[] args)
        {
            Looper.UnhandledException += e => Console.WriteLine("!! " + e.GetType().Name + ": " + e.Message);
            Start(args.Length > 0 ? args[0] : null);
            Console.Write(Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                try
                {
                    if (!Run(line)) break;
                }
                catch (Exception e)
                {
                    Console.WriteLine("!! " + e.Message);
                }
                Console.Write(Screen());
            }
            return 0;
        }
    }
}
