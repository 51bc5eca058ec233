// Stand-in for the Android platform: adapters and adapter views (list, spinner, auto-complete), which create a row
// view for every item of their adapter and pass item clicks and selections on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        int GetItemViewType(int position);
        int ViewTypeCount { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
        bool AreAllItemsEnabled();
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public interface IFilterable
    {
        Filter Filter { get; }
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual int GetItemViewType(int position) => 0;
        public virtual int ViewTypeCount => 1;
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;

        public virtual void RegisterDataSetObserver(DataSetObserver observer) { if (observer != null && !observers.Contains(observer)) observers.Add(observer); }
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) { observers.Remove(observer); }
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToArray()) o.OnChanged(); }
        public virtual void NotifyDataSetInvalidated() { foreach (var o in observers.ToArray()) o.OnInvalidated(); }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter() { }
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => Wrap(this[position]);
        internal static Java.Lang.Object Wrap(object value) => value as Java.Lang.Object ?? (value == null ? null : new Java.Lang.String(value.ToString()));
    }

    public class ArrayAdapter : BaseAdapter, IFilterable
    {
        internal readonly List<object> items;
        readonly Context context;
        readonly int resource;
        readonly int textViewResourceId;
        int dropDownResource;
        ArrayFilter filter;

        public ArrayAdapter(Context context, int resource) : this(context, resource, 0, (IList)null) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId) : this(context, resource, textViewResourceId, (IList)null) { }
        public ArrayAdapter(Context context, int resource, IList objects) : this(context, resource, 0, objects) { }
        public ArrayAdapter(Context context, int resource, Java.Lang.Object[] objects) : this(context, resource, 0, (IList)objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList objects)
        {
            this.context = context;
            this.resource = resource;
            this.textViewResourceId = textViewResourceId;
            dropDownResource = resource;
            items = objects == null ? new List<object>() : objects.Cast<object>().ToList();
        }
        protected ArrayAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { items = new List<object>(); }

        public Context Context => context;
        public override int Count => items.Count;
        public override Java.Lang.Object GetItem(int position) => BaseAdapter<object>.Wrap(items[position]);
        public override long GetItemId(int position) => position;
        public bool NotifyOnChange { get; set; } = true;

        /// <summary>
        /// Once a filter has run, Android's ArrayAdapter adds to its unfiltered copy; this stub
        /// adds only to the current items, so the next filtering, which starts from the copy the
        /// filter took, leaves the added item out.
        /// </summary>
        public void Add(Java.Lang.Object @object) { items.Add(@object); Changed(); }
        public void AddAll(ICollection collection) { foreach (var o in collection) items.Add(o); Changed(); }
        public void AddAll(params Java.Lang.Object[] values) { items.AddRange(values); Changed(); }
        public void Insert(Java.Lang.Object @object, int index) { items.Insert(index, @object); Changed(); }
        public void Remove(Java.Lang.Object @object) { items.Remove(@object); Changed(); }
        public void Clear() { items.Clear(); Changed(); }
        public int GetPosition(Java.Lang.Object item) => items.FindIndex(i => Equals(i, item) || (i != null && item != null && i.ToString() == item.ToString() && (i is string || i is Java.Lang.String)));
        public void Sort(IComparer<object> comparer) { items.Sort(comparer); Changed(); }

        internal void Changed() { if (NotifyOnChange) NotifyDataSetChanged(); }

        public void SetDropDownViewResource(int resource) { dropDownResource = resource; }

        public override View GetView(int position, View convertView, ViewGroup parent) => CreateView(position, convertView, parent, resource);
        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => CreateView(position, convertView, parent, dropDownResource);

        View CreateView(int position, View convertView, ViewGroup parent, int layout)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(layout, parent, false);
            // In Android, ArrayAdapter throws when no text view id is given and the layout is not
            // a TextView, or when the given id is not found; this stub falls back to Text1 and
            // otherwise returns the row with its text unset.
            var text = textViewResourceId == 0 ? view as TextView : view.FindViewById<TextView>(textViewResourceId);
            if (text == null && view is ViewGroup) text = view.FindViewById<TextView>(Android.Resource.Id.Text1);
            if (text != null)
            {
                var item = items[position];
                if (item is ICharSequence cs) text.TextFormatted = cs;
                else text.Text = item?.ToString() ?? "";
            }
            return view;
        }

        public virtual Filter Filter => filter ?? (filter = new ArrayFilter(this));

        sealed class ArrayFilter : Filter
        {
            readonly ArrayAdapter adapter;
            List<object> original;
            public ArrayFilter(ArrayAdapter adapter) { this.adapter = adapter; }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                if (original == null) original = adapter.items.ToList();
                var prefix = constraint?.ToString().ToLowerInvariant() ?? "";
                // Android's ArrayFilter also keeps an item when any space-separated word of its
                // text starts with the prefix; this stub matches only the start of the whole text.
                var values = prefix.Length == 0 ? original.ToList() : original.Where(o => (o?.ToString() ?? "").ToLowerInvariant().StartsWith(prefix)).ToList();
                return new FilterResults { Count = values.Count, Values = new JavaList(values) };
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                adapter.items.Clear();
                if (results?.Values is IEnumerable values) foreach (var o in values) adapter.items.Add(o);
                adapter.NotifyDataSetChanged();
            }
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId) : base(context, resource, textViewResourceId) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, 0, objects?.Cast<object>().ToList()) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, 0, objects?.Cast<object>().ToList()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, objects?.Cast<object>().ToList()) { }
        protected ArrayAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new T GetItem(int position) => (T)items[position];
        public void Add(T @object) { items.Add(@object); Changed(); }
        public void AddAll(ICollection<T> collection) { foreach (var o in collection) items.Add(o); Changed(); }
        public void Insert(T @object, int index) { items.Insert(index, @object); Changed(); }
        public void Remove(T @object) { items.Remove(@object); Changed(); }
        public int GetPosition(T item) => items.IndexOf(item);
    }

    public abstract class Filter : Java.Lang.Object
    {
        protected Filter() { }
        protected Filter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected abstract FilterResults PerformFiltering(ICharSequence constraint);
        protected abstract void PublishResults(ICharSequence constraint, FilterResults results);
        public virtual ICharSequence ConvertResultToStringFormatted(Java.Lang.Object resultValue) => resultValue == null ? new Java.Lang.String("") : new Java.Lang.String(resultValue.ToString());
        public string ConvertResultToString(Java.Lang.Object resultValue) => ConvertResultToStringFormatted(resultValue)?.ToString();

        /// <summary>Filters (at once, on the calling thread) and publishes the results.</summary>
        public void InvokeFilter(ICharSequence constraint)
        {
            // Android's Filter.filter runs the filtering on a worker thread and publishes later on
            // the UI thread, not before returning as here.
            var results = PerformFiltering(constraint);
            PublishResults(constraint, results);
        }

        public void InvokeFilter(string constraint) => InvokeFilter(constraint == null ? (ICharSequence)null : new Java.Lang.String(constraint));

        public class FilterResults : Java.Lang.Object
        {
            public FilterResults() { }
            public int Count { get; set; }
            public Java.Lang.Object Values { get; set; }
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public const int InvalidPosition = -1;

        public IOnItemClickListener OnItemClickListener { get; set; }
        public IOnItemLongClickListener OnItemLongClickListener { get; set; }
        public IOnItemSelectedListener OnItemSelectedListener { get; set; }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;

        internal abstract IAdapter RawAdapter { get; }
        public int Count => RawAdapter?.Count ?? 0;
        /// <summary>
        /// Android returns null only for a null adapter or a negative position and hands larger
        /// positions to the adapter; this stub also returns null, and MinValue for ids, past the
        /// last item.
        /// </summary>
        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter == null || position < 0 || position >= Count ? null : RawAdapter.GetItem(position);
        public long GetItemIdAtPosition(int position) => RawAdapter == null || position < 0 || position >= Count ? long.MinValue : RawAdapter.GetItemId(position);
        public virtual int SelectedItemPosition { get; protected set; } = InvalidPosition;
        public Java.Lang.Object SelectedItem => GetItemAtPosition(SelectedItemPosition);
        public long SelectedItemId => GetItemIdAtPosition(SelectedItemPosition);
        /// <summary>
        /// Fixed values: the first visible position is always 0 and the last is the final item,
        /// whereas Android reports the rows currently on screen.
        /// </summary>
        public int FirstVisiblePosition => 0;
        public int LastVisiblePosition => Count - 1;
        public View EmptyView { get; set; }

        /// <summary>The position of a row view (or a view inside a row), or InvalidPosition.</summary>
        public int GetPositionForView(View view)
        {
            for (var v = view; v != null; v = v.Parent as View)
                if (v.Parent == this) return IndexOfChild(v);
            return InvalidPosition;
        }

        /// <summary>A tap on an item row: the item click listener and ItemClick handlers.</summary>
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            var handled = false;
            if (OnItemClickListener != null) { OnItemClickListener.OnItemClick(this, view, position, id); handled = true; }
            if (ItemClick != null) { ItemClick(this, new ItemClickEventArgs(this, view, position, id)); handled = true; }
            return handled;
        }

        public virtual bool PerformItemLongClick(View view, int position, long id)
        {
            var handled = OnItemLongClickListener?.OnItemLongClick(this, view, position, id) ?? false;
            if (ItemLongClick != null) { var a = new ItemLongClickEventArgs(true, this, view, position, id); ItemLongClick(this, a); handled |= a.Handled; }
            return handled;
        }

        internal void FireSelected(int position)
        {
            var view = GetChildAt(position) ?? (ChildCount > 0 ? GetChildAt(0) : null);
            if (position == InvalidPosition)
            {
                OnItemSelectedListener?.OnNothingSelected(this);
                NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
                return;
            }
            OnItemSelectedListener?.OnItemSelected(this, view, position, GetItemIdAtPosition(position));
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, GetItemIdAtPosition(position)));
        }

        public interface IOnItemClickListener { void OnItemClick(AdapterView parent, View view, int position, long id); }
        public interface IOnItemLongClickListener { bool OnItemLongClick(AdapterView parent, View view, int position, long id); }
        public interface IOnItemSelectedListener
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);
            void OnNothingSelected(AdapterView parent);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
        }

        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; }
            public AdapterView Parent { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T adapter;
        readonly Observer observer;

        protected AdapterView(Context context) : base(context) { observer = new Observer(this); }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { observer = new Observer(this); }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { observer = new Observer(this); }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { observer = new Observer(this); }

        internal override IAdapter RawAdapter => adapter;

        public virtual T Adapter
        {
            get => adapter;
            set
            {
                adapter?.UnregisterDataSetObserver(observer);
                adapter = value;
                adapter?.RegisterDataSetObserver(observer);
                DataChanged();
            }
        }

        /// <summary>Builds the item views from the adapter (every item: the screen is as tall as the host needs).</summary>
        internal virtual void DataChanged()
        {
            var old = Children.ToList();
            RemoveAllViews();
            if (adapter == null) return;
            for (int i = 0; i < adapter.Count; i++)
            {
                // Android builds only the rows on screen and passes recycled rows as convertView;
                // here every row is built anew with a null convertView.
                var row = adapter.GetView(i, null, this);
                if (row == null) continue;
                if (row.Parent is ViewGroup p) p.RemoveView(row);
                AddView(row);
            }
            if (EmptyView != null) EmptyView.Visibility = adapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        sealed class Observer : DataSetObserver
        {
            readonly AdapterView<T> view;
            public Observer(AdapterView<T> view) { this.view = view; }
            public override void OnChanged() => view.DataChanged();
            public override void OnInvalidated() => view.DataChanged();
        }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool StackFromBottom { get; set; }
        public bool FastScrollEnabled { get; set; }
        public bool SmoothScrollbarEnabled { get; set; }
        public ChoiceMode ChoiceMode { get; set; }
        public int CheckedItemPosition { get; private set; } = InvalidPosition;
        /// <summary>
        /// Android ignores this call while ChoiceMode is None and keeps several checked positions
        /// in Multiple mode; this stub ignores ChoiceMode and keeps one checked position.
        /// </summary>
        public void SetItemChecked(int position, bool value) { if (value) CheckedItemPosition = position; else if (CheckedItemPosition == position) CheckedItemPosition = InvalidPosition; }
        /// <summary>
        /// Empty body: nothing scrolls, unlike Android.
        /// </summary>
        public void SmoothScrollToPosition(int position) { }
        /// <summary>
        /// Only records the position; Android's ListView also brings that row into view.
        /// </summary>
        public void SetSelection(int position) { SelectedItemPosition = position; }
        public event EventHandler<ScrollEventArgs> Scroll;
        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount) { View = view; FirstVisibleItem = firstVisibleItem; VisibleItemCount = visibleItemCount; TotalItemCount = totalItemCount; }
            public AbsListView View { get; }
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }

        public class ScrollStateChangedEventArgs : EventArgs
        {
            public ScrollStateChangedEventArgs(AbsListView view, int scrollState) { View = view; ScrollState = scrollState; }
            public AbsListView View { get; }
            public int ScrollState { get; }
        }

        internal void FireScroll()
        {
            // Reports 0 as the first visible item and every item as visible, with scroll state 0;
            // Android reports the rows actually on screen.
            Scroll?.Invoke(this, new ScrollEventArgs(this, 0, Count, Count));
            ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs(this, 0));
        }
    }

    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Android.Graphics.Drawables.Drawable Divider { get; set; }
        public int DividerHeight { get; set; }
        /// <summary>
        /// The y offset is ignored.
        /// </summary>
        public void SetSelectionFromTop(int position, int y) { SelectedItemPosition = position; FireScroll(); }
        /// <summary>
        /// Empty bodies: header and footer views are never added, unlike Android, which shows them
        /// as extra rows before and after the adapter's.
        /// </summary>
        public void AddHeaderView(View v) { }
        public void AddFooterView(View v) { }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int NumColumns { get; set; } = 1;
    }

    public enum SpinnerMode { Dialog = 0, Dropdown = 1 }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Shows the selected item's view only; the items are the adapter's.</summary>
        internal override void DataChanged()
        {
            RemoveAllViews();
            var adapter = Adapter;
            if (adapter == null || adapter.Count == 0) { if (SelectedItemPosition != InvalidPosition) { SelectedItemPosition = InvalidPosition; FireSelected(InvalidPosition); } return; }
            if (SelectedItemPosition == InvalidPosition || SelectedItemPosition >= adapter.Count)
            {
                SelectedItemPosition = 0;
                ShowSelected();
                FireSelected(0);
            }
            else ShowSelected();
        }

        void ShowSelected()
        {
            RemoveAllViews();
            var row = Adapter.GetView(SelectedItemPosition, null, this);
            if (row != null) { if (row.Parent is ViewGroup p) p.RemoveView(row); AddView(row); }
        }

        public virtual void SetSelection(int position) => SetSelection(position, false);

        /// <summary>
        /// The animate flag is ignored.
        /// </summary>
        public void SetSelection(int position, bool animate)
        {
            if (Adapter == null || position < 0 || position >= Adapter.Count) return;
            if (position == SelectedItemPosition) return;
            SelectedItemPosition = position;
            ShowSelected();
            FireSelected(position);
        }

        /// <summary>The items of the drop-down list, as the adapter's drop-down views show them.</summary>
        public IList<View> DropDownViews()
        {
            var views = new List<View>();
            if (Adapter != null) for (int i = 0; i < Adapter.Count; i++) views.Add(Adapter.GetDropDownView(i, null, this));
            return views;
        }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr, SpinnerMode mode) : base(context, attrs, defStyleAttr) { Mode = mode; }
        public Spinner(Context context, SpinnerMode mode) : base(context) { Mode = mode; }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public SpinnerMode Mode { get; }
        public string Prompt { get; set; }
        public int DropDownWidth { get; set; }
        public int DropDownVerticalOffset { get; set; }
        /// <summary>
        /// Empty bodies: the popup background is left unchanged.
        /// </summary>
        public void SetPopupBackgroundResource(int resId) { }
        public void SetPopupBackgroundDrawable(Android.Graphics.Drawables.Drawable background) { }
    }

    public class AutoCompleteTextView : EditText
    {
        IListAdapter adapter;
        readonly Observer observer;

        public AutoCompleteTextView(Context context) : base(context) { observer = new Observer(this); Init(); }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { observer = new Observer(this); Init(); }
        public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { observer = new Observer(this); Init(); }
        protected AutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { observer = new Observer(this); Init(); }

        bool replacing;

        void Init()
        {
            AfterTextChanged += (s, e) =>
            {
                if (replacing || !IsFocused && !HasFocus) return;
                if (EnoughToFilter()) PerformFiltering(TextFormatted, 0);
                else DismissDropDown();
            };
        }

        public int Threshold { get; set; } = 2;
        public bool IsPopupShowing { get; private set; }
        public AdapterView.IOnItemClickListener OnItemClickListener { get; set; }
        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
        public int DropDownWidth { get; set; }
        public int DropDownHeight { get; set; }
        public void SetDropDownBackgroundResource(int id) { }
        public void SetDropDownBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { }

        public IListAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter?.UnregisterDataSetObserver(observer);
                adapter = value;
                adapter?.RegisterDataSetObserver(observer);
            }
        }

        public Filter Filter => (adapter as IFilterable)?.Filter;

        public virtual bool EnoughToFilter() => Text.Length >= Threshold;

        protected virtual void PerformFiltering(ICharSequence text, int keyCode) => Filter?.InvokeFilter(text);
        protected void PerformFiltering(string text, int keyCode) => PerformFiltering(text == null ? null : new Java.Lang.String(text), keyCode);

        // The drop-down is a popup under the field listing the adapter's rows; tapping a row picks that suggestion.
        PopupWindow dropDown;

        public void ShowDropDown()
        {
            IsPopupShowing = adapter != null && adapter.Count > 0;
            if (!IsPopupShowing) { dropDown?.Dismiss(); return; }
            if (dropDown == null)
            {
                var list = new ListView(Context);
                list.ItemClick += (s, e) => PickSuggestion(e.Position);
                dropDown = new PopupWindow(list, ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            }
            var rows = (ListView)dropDown.ContentView;
            if (rows.Adapter != adapter) rows.Adapter = adapter;
            dropDown.ShowAsDropDown(this);
        }

        public void DismissDropDown() { IsPopupShowing = false; dropDown?.Dismiss(); }

        protected override void OnDetachedFromWindow() { DismissDropDown(); base.OnDetachedFromWindow(); }

        /// <summary>The suggestions in the drop-down (the adapter's items as text).</summary>
        public IList<string> Suggestions()
        {
            var list = new List<string>();
            if (adapter != null) for (int i = 0; i < adapter.Count; i++) list.Add(Filter?.ConvertResultToString(adapter.GetItem(i)) ?? adapter.GetItem(i)?.ToString());
            return list;
        }

        /// <summary>The user picking a suggestion: its text replaces the typed one, then the item click listener runs.</summary>
        public void PickSuggestion(int position)
        {
            if (adapter == null || position < 0 || position >= adapter.Count) return;
            var item = adapter.GetItem(position);
            replacing = true;
            try { TextFormatted = Filter?.ConvertResultToStringFormatted(item) ?? new Java.Lang.String(item?.ToString() ?? ""); }
            finally { replacing = false; }
            DismissDropDown();
            var row = adapter.GetView(position, null, null);
            // Android passes the popup's ListView as parent and the row shown there as view; here
            // the parent is null and the view is a fresh row from GetView.
            OnItemClickListener?.OnItemClick(null, row, position, adapter.GetItemId(position));
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, row, position, adapter.GetItemId(position)));
        }

        sealed class Observer : DataSetObserver
        {
            readonly AutoCompleteTextView view;
            public Observer(AutoCompleteTextView view) { this.view = view; }
            public override void OnChanged() { if (view.EnoughToFilter() && view.HasFocus) view.ShowDropDown(); }
        }
    }
}
