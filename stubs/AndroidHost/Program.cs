// Stand-in for the phone: reads the app's AndroidManifest.xml, creates its Application, starts the launcher
// Activity, runs the UI thread, and takes one command a line from standard input, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    public static class Phone
    {
        /// <summary>Starts the app as Android would: the manifest's Application, then its launcher Activity.</summary>
        public static Activity Start(string manifestPath = null)
        {
            Looper.PrepareMainLooper();
            var activity = ActivityHost.StartFromManifest(manifestPath);
            Settle();
            return activity;
        }

        /// <summary>Runs the UI thread until it has been quiet for a while (async work coming back to it included).</summary>
        public static void Settle() => ActivityHost.PumpUntilQuiet(TimeSpan.FromMilliseconds(300), TimeSpan.FromSeconds(20));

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
                case "tap" when arg.StartsWith("\""): TapDrawn(line.Trim().Substring(4).Trim().Trim('"')); break;
                case "tap": ActivityHost.Tap(Find(arg)); break;
                case "longtap": ActivityHost.LongTap(Find(arg)); break;
                case "touch": // touch ID N: N touches in a row, without waiting in between
                    var touched = Find(arg);
                    for (int i = parts.Length > 2 ? int.Parse(parts[2]) : 1; i > 0; i--)
                    {
                        ActivityHost.Touch(touched, MotionEventActions.Down);
                        ActivityHost.Touch(touched, MotionEventActions.Up);
                    }
                    break;
                case "type":
                    var field = Find(arg);
                    if (field is EditText edit) ActivityHost.Type(edit, parts.Length > 2 ? parts[2] : "");
                    else if (field is RatingBar bar) bar.Rate(float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture)); // the stars chosen
                    else ((TextView)field).Text = parts.Length > 2 ? parts[2] : "";
                    break;
                case "scan": com.mivalin.devices.standin.HostDevices.Scan(arg); break;
                case "weigh": com.mivalin.devices.standin.HostDevices.Weigh(int.Parse(arg)); break;
                case "battery": com.mivalin.devices.standin.HostDevices.Battery(int.Parse(arg), parts.Length > 2 && parts[2] == "charging"); break;
                case "jobs": foreach (var job in Android.App.Job.JobScheduler.RunAll()) Console.WriteLine("[jobs] started " + job); break;
                case "swipe": Swipe(arg, parts.Length > 2 ? parts[2] : "left"); break;
                case "back": ActivityHost.PressBack(); break;
                case "wait": ActivityHost.Pump(TimeSpan.FromMilliseconds(int.Parse(arg))); break;
                default: Console.WriteLine("unknown command: " + parts[0]); return true;
            }
            Settle();
            return true;
        }

        /// <summary>A tap on what the app drew under a swiped list row (shown as drawn "TEXT"), at the middle of it.</summary>
        static void TapDrawn(string text)
        {
            var list = ActivityHost.Roots.Reverse().SelectMany(All).OfType<RecyclerView>().FirstOrDefault(l => l.IsShown && l.Underlay.Any(d => d.Text == text))
                ?? throw new InvalidOperationException("nothing drawn \"" + text + "\" on the screen");
            var rect = list.Underlay.Last(d => d.Text == text).Rect;
            ActivityHost.TapAt(list, rect.CenterX(), rect.CenterY());
        }

        static void Swipe(string arg, string direction)
        {
            // LIST#N is row N of the list named LIST; else the N-th view with that id
            var named = Find(arg.Contains('#') ? arg.Substring(0, arg.IndexOf('#')) : arg);
            var view = named is RecyclerView ? named : Find(arg);
            // pulling a refresh layout down refreshes it
            if (view is Android.Support.V4.Widget.SwipeRefreshLayout refresh && direction == "down") { refresh.PerformRefresh(); return; }
            var child = view;
            while (child.Parent is View parent && !(parent is RecyclerView)) child = parent;
            var list = view as RecyclerView ?? child.Parent as RecyclerView ?? throw new InvalidOperationException(arg + " is not in a list");
            int position = view is RecyclerView ? Index(arg) - 1 : list.GetChildAdapterPosition(child);
            list.PerformSwipe(position, direction == "right" ? Android.Support.V7.Widget.Helper.ItemTouchHelper.Right : Android.Support.V7.Widget.Helper.ItemTouchHelper.Left);
        }

        static int Index(string arg) => arg.Contains('#') ? int.Parse(arg.Substring(arg.IndexOf('#') + 1)) : 1;

        /// <summary>The N-th (ID#N, from 1) shown view with that id name, on the topmost root that has one;
        /// a view without an id is named by its class, as the screen prints it.</summary>
        public static View Find(string arg)
        {
            var name = arg.Contains('#') ? arg.Substring(0, arg.IndexOf('#')) : arg;
            var found = ActivityHost.Roots.Reverse().Select(root => All(root).Where(v => (v.Id != 0 ? v.IdName == name : v.GetType().Name == name) && v.IsShown).ToList())
                .FirstOrDefault(list => list.Count > 0);
            var n = Index(arg);
            if (found == null || found.Count < n) throw new InvalidOperationException("no view " + arg + " on the screen");
            return found[n - 1];
        }

        static IEnumerable<View> All(View view)
        {
            yield return view;
            if (view is ViewGroup group && view.Visibility != ViewStates.Gone)
                for (int i = 0; i < group.ChildCount; i++)
                    foreach (var v in All(group.GetChildAt(i))) yield return v;
        }

        /// <summary>The screen: the current Activity's view tree, open dialogs and popups, and the toasts shown since last time.</summary>
        public static string Screen()
        {
            var text = new StringBuilder();
            var current = ActivityHost.Current;
            text.AppendLine("== " + (current == null ? "(no activity)" : current.GetType().Name));
            var dialogs = ActivityHost.Dialogs.ToDictionary(d => (View)d.Window.DecorView, d => "== dialog " + d);
            foreach (var root in ActivityHost.Roots)
            {
                if (root != current?.Window.DecorView) text.AppendLine(dialogs.TryGetValue(root, out var title) ? title : "== popup");
                Print(root, 1, text);
            }
            foreach (var t in ActivityHost.Toasts) text.AppendLine("== toast \"" + t.Text + "\"");
            ActivityHost.ClearToasts();
            return text.ToString();
        }

        static void Print(View view, int depth, StringBuilder text)
        {
            var line = new StringBuilder(new string(' ', depth * 2)).Append(view.GetType().Name);
            if (view.Id != 0) line.Append(" #").Append(view.IdName ?? view.Id.ToString());
            if (view is TextView tv && !string.IsNullOrEmpty(tv.Text)) line.Append(" \"").Append(tv.Text.Replace("\n", "\\n")).Append('"');
            if (view is Android.Webkit.WebView web && web.Url != null) line.Append(" <").Append(web.Title ?? web.Url).Append('>');
            if (view.Visibility != ViewStates.Visible) line.Append(" [").Append(view.Visibility.ToString().ToLowerInvariant()).Append(']');
            else if (view.Alpha == 0) line.Append(" [invisible]"); // fully transparent
            if (view is CompoundButton cb && cb.Checked) line.Append(" [checked]");
            if (!view.Enabled) line.Append(" [disabled]");
            text.AppendLine(line.ToString());
            if (view is ViewGroup group && view.Visibility != ViewStates.Gone)
                for (int i = 0; i < group.ChildCount; i++)
                {
                    Print(group.GetChildAt(i), depth + 1, text);
                    // what was drawn under a swiped row (its buttons), after the row
                    if (view is RecyclerView list && list.SwipedHolder?.ItemView == group.GetChildAt(i))
                        foreach (var d in list.Underlay) text.Append(' ', depth * 2 + 2).Append("drawn \"").Append(d.Text).AppendLine("\"");
                }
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
            System.Environment.Exit(0); // the phone is switched off: the app's background threads (pub/sub, timers) end with it
            return 0;
        }
    }
}
