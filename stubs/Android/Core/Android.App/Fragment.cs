// Stand-in for the Android platform: the framework Fragment, FragmentManager and ActivityManager.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }

        public Activity Activity { get; internal set; }
        public Context Context => Activity;
        public View View { get; internal set; }
        public string Tag { get; internal set; }
        public bool IsAdded => Activity != null;
        public bool IsHidden { get; internal set; }
        public bool IsVisible => IsAdded && !IsHidden && View != null;
        public Bundle Arguments { get; set; }
        public Android.Content.Res.Resources Resources => Activity?.Resources;
        public FragmentManager FragmentManager => Activity?.FragmentManager;

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnHiddenChanged(bool hidden) { }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly Activity activity;
        readonly List<Fragment> fragments = new List<Fragment>();

        internal FragmentManager(Activity activity) { this.activity = activity; }

        public IList<Fragment> Fragments => fragments.ToList();
        public Fragment FindFragmentByTag(string tag) => fragments.FirstOrDefault(f => f.Tag == tag);
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        /// <summary>
        /// Always true here, because Commit runs its steps at once; Android returns whether any
        /// pending transaction was executed.
        /// </summary>
        public bool ExecutePendingTransactions() => true;

        internal void Add(int containerViewId, Fragment fragment, string tag)
        {
            fragment.Tag = tag;
            fragment.Activity = activity;
            fragments.Add(fragment);
            fragment.OnAttach(activity);
            fragment.OnCreate(null);
            var container = activity.FindViewById(containerViewId) as ViewGroup;
            var view = fragment.OnCreateView(LayoutInflater.From(activity), container, null);
            fragment.View = view;
            if (view != null)
            {
                container?.AddView(view);
                fragment.OnViewCreated(view, null);
            }
            fragment.OnStart();
            fragment.OnResume();
        }

        internal void Remove(Fragment fragment)
        {
            if (!fragments.Remove(fragment)) return;
            fragment.OnPause();
            fragment.OnStop();
            if (fragment.View?.Parent is ViewGroup parent) parent.RemoveView(fragment.View);
            fragment.OnDestroyView();
            fragment.OnDestroy();
            fragment.OnDetach();
            fragment.Activity = null;
        }

        internal void SetHidden(Fragment fragment, bool hidden)
        {
            if (fragment.IsHidden == hidden) return;
            fragment.IsHidden = hidden;
            if (fragment.View != null) fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            fragment.OnHiddenChanged(hidden);
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> steps = new List<Action>();

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { steps.Add(() => manager.Add(containerViewId, fragment, tag)); return this; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            steps.Add(() =>
            {
                // Only fragments whose view sits in the container are removed here; Android
                // removes every fragment added with that container id, viewless ones included.
                foreach (var f in manager.Fragments) if (f.View?.Parent is View p && p.Id == containerViewId) manager.Remove(f);
                manager.Add(containerViewId, fragment, tag);
            });
            return this;
        }
        public FragmentTransaction Remove(Fragment fragment) { steps.Add(() => manager.Remove(fragment)); return this; }
        public FragmentTransaction Show(Fragment fragment) { steps.Add(() => manager.SetHidden(fragment, false)); return this; }
        public FragmentTransaction Hide(Fragment fragment) { steps.Add(() => manager.SetHidden(fragment, true)); return this; }
        /// <summary>
        /// The name is ignored and nothing is recorded, so there is no back stack to pop.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name) => this;

        /// <summary>
        /// Steps run at once and in order, and 0 is returned; Android runs a commit later on the
        /// main thread and returns a negative number unless AddToBackStack was called.
        /// </summary>
        public int Commit()
        {
            foreach (var s in steps) s();
            steps.Clear();
            return 0;
        }

        public int CommitAllowingStateLoss() => Commit();
    }

    public class ActivityManager : Java.Lang.Object
    {
        internal ActivityManager() { }

        /// <summary>The app's one task, whose top activity is the current one.</summary>
        public IList<AppTask> AppTasks => new List<AppTask> { new AppTask() };

        /// <summary>
        /// maxNum is ignored; the list always holds one task.
        /// </summary>
        public IList<RunningTaskInfo> GetRunningTasks(int maxNum) => new List<RunningTaskInfo> { new RunningTaskInfo() };

        /// <summary>The app's one process: in the foreground while its current activity is resumed.</summary>
        public IList<RunningAppProcessInfo> RunningAppProcesses => new List<RunningAppProcessInfo> { new RunningAppProcessInfo() };

        public class RunningAppProcessInfo : Java.Lang.Object
        {
            public string ProcessName => ActivityHost.PackageName;
            public Importance Importance => ActivityHost.Current?.State == ActivityState.Resumed ? Importance.Foreground : Importance.Cached;
        }

        public class AppTask : Java.Lang.Object
        {
            public RecentTaskInfo TaskInfo => new RecentTaskInfo();
        }

        public class RecentTaskInfo : TaskInfo { }

        public class RunningTaskInfo : TaskInfo { }
    }

    public enum Importance { Foreground = 100, Visible = 200, Service = 300, Cached = 400, Gone = 1000 }

    public class TaskInfo : Java.Lang.Object
    {
        public ComponentName TopActivity => ActivityHost.Current?.ComponentName;
        public ComponentName BaseActivity => ActivityHost.Activities.FirstOrDefault()?.ComponentName;
        public int NumActivities => ActivityHost.Activities.Count;
    }
}
