// Stands in for MvvmCross's binding engine for one fluent binding: follows the source path through
// INotifyPropertyChanged at every level, sets the target property (by name, on the UI thread, converted) each time
// the source raises, even to an equal value; two-way where the target is an editable Android view
// (EditText.Text, RatingBar.Rating). A failing setter is logged, not thrown.
using System;
using System.ComponentModel;
using MvvmCross.Base;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android.Binding;

namespace MvvmCross.Binding
{
    public class MvxPropertyBinding : IMvxBinding
    {
        private readonly object target;
        private readonly string targetPropertyName;
        private readonly string[] path;
        private readonly object[] levels;
        private readonly PropertyChangedEventHandler[] handlers;
        private readonly object sync = new object();
        private IDisposable twoWaySubscription;
        private bool updatingTarget;
        private bool updatingSource;
        private bool disposed;

        public MvxPropertyBinding(object target, string targetPropertyName, string sourcePath)
        {
            this.target = target;
            this.targetPropertyName = targetPropertyName;
            path = sourcePath.Split('.');
            levels = new object[path.Length];
            handlers = new PropertyChangedEventHandler[path.Length];
            // Two-way only for targets that MvxAndroidTwoWayTargets subscribes to. MvvmCross's
            // Android bindings also write back from views such as CompoundButton.Checked and
            // SeekBar.Progress.
            twoWaySubscription = MvxAndroidTwoWayTargets.Subscribe(target, targetPropertyName, OnTargetChanged);
        }

        public void SetSource(object source)
        {
            lock (sync)
            {
                if (disposed)
                    return;
                Observe(0, source);
            }
            UpdateTarget();
        }

        public void Dispose()
        {
            lock (sync)
            {
                disposed = true;
                Unobserve(0);
            }
            twoWaySubscription?.Dispose();
            twoWaySubscription = null;
        }

        // levels[i] is the object whose property path[i] is read; levels[0] is the data context.
        private void Observe(int level, object obj)
        {
            Unobserve(level);
            for (int i = level; i < path.Length; i++)
            {
                levels[i] = obj;
                if (obj is INotifyPropertyChanged notifying)
                {
                    int index = i;
                    handlers[i] = (sender, e) => OnSourceChanged(index, e.PropertyName);
                    notifying.PropertyChanged += handlers[i];
                }
                if (i + 1 < path.Length)
                    obj = ReadOrNull(obj, path[i]);
            }
        }

        private void Unobserve(int level)
        {
            for (int i = level; i < path.Length; i++)
            {
                if (handlers[i] != null && levels[i] is INotifyPropertyChanged notifying)
                    notifying.PropertyChanged -= handlers[i];
                handlers[i] = null;
                levels[i] = null;
            }
        }

        private void OnSourceChanged(int level, string propertyName)
        {
            if (!string.IsNullOrEmpty(propertyName) && propertyName != path[level])
                return;
            lock (sync)
            {
                if (disposed)
                    return;
                if (level + 1 < path.Length)
                    Observe(level + 1, ReadOrNull(levels[level], path[level]));
            }
            if (!updatingSource)
                UpdateTarget();
        }

        private object ReadOrNull(object obj, string name)
        {
            try
            {
                return MvxPropertyPath.GetValue(obj, name);
            }
            catch (Exception e)
            {
                MvxTrace.Warn(e, "Binding source " + string.Join(".", path) + " not readable at " + name);
                return null;
            }
        }

        private void UpdateTarget()
        {
            object owner;
            lock (sync)
            {
                if (disposed)
                    return;
                owner = levels[path.Length - 1];
            }
            var value = owner == null ? null : ReadOrNull(owner, path[path.Length - 1]);
            MvxMainThreadDispatcher.Instance.ExecuteOnMainThread(() => SetTarget(value));
        }

        private void SetTarget(object value)
        {
            if (disposed)
                return;
            try
            {
                var converted = MvxValueConversion.MakeSafeValue(value, MvxPropertyPath.GetMemberType(target, targetPropertyName));
                if (twoWaySubscription != null && Equals(MvxPropertyPath.GetValue(target, targetPropertyName), converted))
                    return;
                updatingTarget = true;
                MvxPropertyPath.SetValue(target, targetPropertyName, converted);
            }
            catch (Exception e)
            {
                MvxTrace.Warn(e, "Binding " + target.GetType().Name + "." + targetPropertyName + " <- " + string.Join(".", path) + " failed");
            }
            finally
            {
                updatingTarget = false;
            }
        }

        // Two-way: the target view changed (typed text, moved rating); write it into the source property.
        private void OnTargetChanged()
        {
            if (updatingTarget || disposed)
                return;
            var owner = levels[path.Length - 1];
            if (owner == null)
                return;
            var name = path[path.Length - 1];
            try
            {
                var value = MvxValueConversion.MakeSafeValue(MvxPropertyPath.GetValue(target, targetPropertyName), MvxPropertyPath.GetMemberType(owner, name));
                updatingSource = true;
                MvxPropertyPath.SetValue(owner, name, value);
            }
            catch (Exception e)
            {
                MvxTrace.Warn(e, "Binding " + string.Join(".", path) + " <- " + target.GetType().Name + "." + targetPropertyName + " failed");
            }
            finally
            {
                updatingSource = false;
            }
        }
    }
}
