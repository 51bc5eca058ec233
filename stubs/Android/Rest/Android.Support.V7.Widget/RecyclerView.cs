// Stand-in for the Android Support library: Android.Support.V7.Widget.RecyclerView. It creates and binds a view holder for
// every item of its adapter and keeps the item views as its children, each at its own place, so every row can be seen and tapped.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public partial class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        public const long NoId = -1;
        public const int Horizontal = 0;
        public const int Vertical = 1;
        public const int ScrollStateIdle = 0;
        public const int ScrollStateSettling = 2;

        Adapter adapter;
        LayoutManager layoutManager;
        List<ViewHolder> holders = new List<ViewHolder>();
        readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        Observer observerField;
        Observer observer => observerField ?? (observerField = new Observer(this));
        bool laying, pending;

        public RecyclerView(Context context) : this(context, null) { }
        public RecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool HasFixedSize { get; set; }
        public int ScrollState { get; private set; }
        public OnFlingListener GetOnFlingListener() => onFlingListener;
        OnFlingListener onFlingListener;
        public void SetOnFlingListener(OnFlingListener listener) { onFlingListener = listener; }
        // Stand-in accessors: the decorations (ItemTouchHelpers among them) and the holders of the rows, in adapter order.
        public IReadOnlyList<ItemDecoration> ItemDecorations => decorations;
        public IReadOnlyList<ViewHolder> ViewHolders => holders;

        public virtual void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null)
            {
                this.adapter.observers.Remove(observer);
                this.adapter.OnDetachedFromRecyclerView(this);
            }
            foreach (var h in holders) h.Position = NoPosition;
            holders = new List<ViewHolder>();
            base.RemoveAllViews();
            this.adapter = adapter;
            if (adapter != null)
            {
                adapter.observers.Add(observer);
                adapter.OnAttachedToRecyclerView(this);
            }
            DataSetChanged();
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            layoutManager?.GenerateDefaultLayoutParams() ?? new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public Adapter GetAdapter() => adapter;

        /// <summary>
        /// A manager still set on another list is simply taken over here, where Android throws
        /// IllegalArgumentException.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout)
        {
            if (layoutManager != null) layoutManager.RecyclerView = null;
            layoutManager = layout;
            if (layout != null) layout.RecyclerView = this;
        }

        public LayoutManager GetLayoutManager() => layoutManager;

        public void AddItemDecoration(ItemDecoration decor) => AddItemDecoration(decor, -1);
        public void AddItemDecoration(ItemDecoration decor, int index)
        {
            if (decor == null) return;
            if (index < 0) decorations.Add(decor); else decorations.Insert(index, decor);
        }
        public void RemoveItemDecoration(ItemDecoration decor) => decorations.Remove(decor);

        public void AddOnScrollListener(OnScrollListener listener) { if (listener != null) scrollListeners.Add(listener); }

        /// <summary>
        /// Every item has a holder here, so any bound position is found, whereas Android returns
        /// null for rows that are not laid out on screen.
        /// </summary>
        public ViewHolder FindViewHolderForAdapterPosition(int position) => holders.FirstOrDefault(h => h.Position == position);
        public ViewHolder GetChildViewHolder(View child) => holders.FirstOrDefault(h => h.ItemView == child);
        public ViewHolder FindContainingViewHolder(View view)
        {
            for (var v = view; v != null; v = v.Parent as View)
                if (v.Parent == this) return GetChildViewHolder(v);
            return null;
        }
        public int GetChildAdapterPosition(View child) => GetChildViewHolder(child)?.Position ?? NoPosition;

        public void GetDecoratedBoundsWithMargins(View view, Rect outBounds)
        {
            var offsets = new Rect();
            var state = NewState();
            foreach (var d in decorations)
            {
                var r = new Rect();
                d.GetItemOffsets(r, view, this, state);
                offsets.Set(offsets.Left + r.Left, offsets.Top + r.Top, offsets.Right + r.Right, offsets.Bottom + r.Bottom);
            }
            var lp = view.LayoutParameters as MarginLayoutParams;
            outBounds.Set(view.Left - offsets.Left - (lp?.LeftMargin ?? 0), view.Top - offsets.Top - (lp?.TopMargin ?? 0),
                view.Right + offsets.Right + (lp?.RightMargin ?? 0), view.Bottom + offsets.Bottom + (lp?.BottomMargin ?? 0));
        }

        // All rows exist at once, so scrolling only moves the first visible position and tells the scroll listeners.
        public virtual void ScrollToPosition(int position)
        {
            layoutManager?.ScrollToPosition(position);
            DispatchScrolled(0, 0);
        }

        /// <summary>
        /// The dx or dy given to the listeners is the change in first visible position, counted in
        /// items, not pixels as on Android. From 2 to 7 in a vertical list gives dy 5. The settling
        /// state starts and ends within this call.
        /// </summary>
        public virtual void SmoothScrollToPosition(int position)
        {
            int before = layoutManager?.FirstVisible ?? 0;
            SetScrollState(ScrollStateSettling);
            layoutManager?.ScrollToPosition(position);
            int after = layoutManager?.FirstVisible ?? 0;
            bool vertical = !(layoutManager is LinearLayoutManager l) || l.Orientation == Vertical;
            DispatchScrolled(vertical ? 0 : after - before, vertical ? after - before : 0);
            SetScrollState(ScrollStateIdle);
        }

        /// <summary>
        /// The requested distance goes to the listeners even with no LayoutManager. Android scrolls
        /// only along an axis the manager can scroll, and does nothing without one.
        /// </summary>
        public void ScrollBy(int x, int y) { DispatchScrolled(x, y); }
        public void SmoothScrollBy(int dx, int dy) { SetScrollState(ScrollStateSettling); DispatchScrolled(dx, dy); SetScrollState(ScrollStateIdle); }

        void SetScrollState(int state)
        {
            if (ScrollState == state) return;
            ScrollState = state;
            OnScrollStateChanged(state);
            foreach (var l in scrollListeners.ToList()) l.OnScrollStateChanged(this, state);
        }

        void DispatchScrolled(int dx, int dy)
        {
            OnScrolled(dx, dy);
            foreach (var l in scrollListeners.ToList()) l.OnScrolled(this, dx, dy);
        }

        public virtual void OnScrollStateChanged(int state) { }
        public virtual void OnScrolled(int dx, int dy) { }

        // Stand-in hook for the host program: a swipe of the row at the position, through the attached ItemTouchHelpers.
        public bool PerformSwipe(int position, int direction)
        {
            var holder = FindViewHolderForAdapterPosition(position);
            if (holder == null) return false;
            bool done = false;
            foreach (var helper in decorations.OfType<Helper.ItemTouchHelper>().ToList())
                done |= helper.PerformSwipe(holder, direction);
            return done;
        }

        // Stand-in: what an ItemTouchHelper callback drew under the row swiped last (e.g. its delete button), in this list's
        // pixels; shown until that row is bound again (as the row slides back over it).
        public ViewHolder SwipedHolder { get; private set; }
        public IReadOnlyList<Canvas.Drawn> Underlay { get; private set; } = new List<Canvas.Drawn>();

        internal void KeepUnderlay(ViewHolder holder, Canvas canvas)
        {
            SwipedHolder = canvas.DrawnRects.Count > 0 ? holder : null;
            Underlay = canvas.DrawnRects.ToList();
        }

        void DropUnderlay(int positionStart, int itemCount)
        {
            if (SwipedHolder != null && (itemCount < 0 || SwipedHolder.Position >= positionStart && SwipedHolder.Position < positionStart + itemCount))
                KeepUnderlay(null, new Canvas());
        }

        // Rows are laid out one under the other (a row of wrap_content height 120 px high); a horizontal list's rows fill it.
        const int RowHeight = 120;

        /// <summary>
        /// The list takes the spec sizes whatever their mode, and each row is exactly as wide as
        /// the list minus padding. A row with match_parent or wrap_content height gets 120 px,
        /// where Android measures wrap_content to the row's content.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (layoutManager is LinearLayoutManager l && l.Orientation == Horizontal) { base.OnMeasure(widthMeasureSpec, heightMeasureSpec); return; }
            int width = MeasureSpec.GetSize(widthMeasureSpec);
            SetMeasuredDimension(width, MeasureSpec.GetSize(heightMeasureSpec));
            foreach (var child in Children.ToList())
            {
                var lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
                child.Measure(MeasureSpec.MakeMeasureSpec(width - PaddingLeft - PaddingRight, MeasureSpecMode.Exactly),
                    MeasureSpec.MakeMeasureSpec(lp.Height >= 0 ? lp.Height : RowHeight, MeasureSpecMode.Exactly));
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // Rows stack from the top padding, and scrolling does not shift them. ReverseLayout
            // and grid spans are ignored, so a GridLayoutManager list still stacks one row per
            // line.
            if (layoutManager is LinearLayoutManager m && m.Orientation == Horizontal) { base.OnLayout(changed, l, t, r, b); return; }
            int y = PaddingTop;
            foreach (var child in Children.ToList())
                if (child.Visibility != ViewStates.Gone)
                {
                    child.Layout(PaddingLeft, y, PaddingLeft + child.MeasuredWidth, y + child.MeasuredHeight);
                    y += child.MeasuredHeight;
                }
        }

        internal State NewState() => new State { ItemCount = adapter?.ItemCount ?? 0 };

        // Layout happens on the UI thread, as on Android: a change notified from another thread is handled there.
        static bool OffUiThread(Action action)
        {
            var looper = Android.OS.Looper.MainLooper;
            if (looper.Thread == null || looper.IsCurrentThread) return false;
            looper.Post(action, 0);
            return true;
        }

        void DataSetChanged()
        {
            if (OffUiThread(DataSetChanged)) return;
            // A notification during layout or binding is deferred and replayed by the loop below,
            // where Android throws IllegalStateException for such a call.
            if (laying) { pending = true; return; }
            laying = true;
            try
            {
                do
                {
                    pending = false;
                    Relayout();
                } while (pending);
            }
            finally { laying = false; }
        }

        /// <summary>
        /// Holders are matched by index and view type, not by item id, and every item is rebound.
        /// With three items of one type, an insert at 0 keeps the three holders for positions 0 to
        /// 2 and creates one for position 3.
        /// </summary>
        void Relayout()
        {
            DropUnderlay(0, -1);
            int count = adapter?.ItemCount ?? 0;
            var old = holders;
            var fresh = new List<ViewHolder>(count);
            var pool = new List<ViewHolder>();
            for (int i = 0; i < count; i++)
            {
                int type = adapter.GetItemViewType(i);
                ViewHolder holder = null;
                if (i < old.Count && old[i] != null && old[i].ItemViewType == type) { holder = old[i]; old[i] = null; }
                fresh.Add(holder);
            }
            pool.AddRange(old.Where(h => h != null));
            for (int i = 0; i < count; i++)
            {
                if (fresh[i] != null) continue;
                int type = adapter.GetItemViewType(i);
                var holder = pool.FirstOrDefault(h => h.ItemViewType == type);
                if (holder != null) pool.Remove(holder);
                else holder = adapter.CreateViewHolder(this, type);
                fresh[i] = holder;
            }
            // Leftover holders are removed and recycled without OnViewDetachedFromWindow, which
            // Android calls when a row leaves the window.
            foreach (var h in pool)
            {
                h.Position = NoPosition;
                RemoveView(h.ItemView);
                adapter?.OnViewRecycled(h);
            }
            holders = fresh;
            for (int i = 0; i < count; i++) adapter.BindViewHolder(fresh[i], i);
            for (int i = 0; i < fresh.Count; i++)
            {
                var view = fresh[i].ItemView;
                if (GetChildAt(i) == view) continue;
                if (IndexOfChild(view) >= 0) base.RemoveView(view);
                AddView(view, i);
                adapter?.OnViewAttachedToWindow(fresh[i]);
            }
            while (ChildCount > fresh.Count) base.RemoveViewAt(ChildCount - 1);
            RequestLayout();
        }

        void ItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload)
        {
            if (OffUiThread(() => ItemRangeChanged(positionStart, itemCount, payload))) return;
            if (laying) { pending = true; return; }
            int count = adapter?.ItemCount ?? 0;
            if (count != holders.Count) { DataSetChanged(); return; }
            DropUnderlay(positionStart, itemCount);
            for (int i = positionStart; i < positionStart + itemCount && i < count; i++)
            {
                if (i < 0) continue;
                if (adapter.GetItemViewType(i) != holders[i].ItemViewType) { DataSetChanged(); return; }
                laying = true;
                try { adapter.Bind(holders[i], i, payload == null ? new List<Java.Lang.Object>() : new List<Java.Lang.Object> { payload }); }
                finally { laying = false; }
                if (pending) DataSetChanged();
            }
        }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        public abstract class AdapterDataObserver : Java.Lang.Object
        {
            public virtual void OnChanged() { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount) { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) => OnItemRangeChanged(positionStart, itemCount);
            public virtual void OnItemRangeInserted(int positionStart, int itemCount) { }
            public virtual void OnItemRangeRemoved(int positionStart, int itemCount) { }
            public virtual void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) { }
        }

        sealed class Observer : AdapterDataObserver
        {
            readonly RecyclerView rv;
            public Observer(RecyclerView rv) { this.rv = rv; }
            public override void OnChanged() => rv.DataSetChanged();
            public override void OnItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) => rv.ItemRangeChanged(positionStart, itemCount, payload);
            /// <summary>
            /// Inserts, removes and moves all become a full relayout, with none of Android's item
            /// animations.
            /// </summary>
            public override void OnItemRangeInserted(int positionStart, int itemCount) => rv.DataSetChanged();
            public override void OnItemRangeRemoved(int positionStart, int itemCount) => rv.DataSetChanged();
            public override void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) => rv.DataSetChanged();
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<AdapterDataObserver> observers = new List<AdapterDataObserver>();

            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => NoId;

            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnViewRecycled(Java.Lang.Object holder) { }
            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }
            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }

            public ViewHolder CreateViewHolder(ViewGroup parent, int viewType)
            {
                var holder = OnCreateViewHolder(parent, viewType);
                if (holder == null) throw new InvalidOperationException("OnCreateViewHolder returned null");
                holder.ItemViewType = viewType;
                return holder;
            }

            public void BindViewHolder(ViewHolder holder, int position) => Bind(holder, position, new List<Java.Lang.Object>());

            internal void Bind(ViewHolder holder, int position, IList<Java.Lang.Object> payloads)
            {
                holder.Position = position;
                holder.ItemId = GetItemId(position);
                OnBindViewHolder(holder, position, payloads);
            }


            public void NotifyDataSetChanged() { foreach (var o in observers.ToList()) o.OnChanged(); }
            public void NotifyItemChanged(int position) => NotifyItemRangeChanged(position, 1);
            public void NotifyItemChanged(int position, Java.Lang.Object payload) => NotifyItemRangeChanged(position, 1, payload);
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => NotifyItemRangeChanged(positionStart, itemCount, null);
            public void NotifyItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) { foreach (var o in observers.ToList()) o.OnItemRangeChanged(positionStart, itemCount, payload); }
            public void NotifyItemInserted(int position) => NotifyItemRangeInserted(position, 1);
            public void NotifyItemRangeInserted(int positionStart, int itemCount) { foreach (var o in observers.ToList()) o.OnItemRangeInserted(positionStart, itemCount); }
            public void NotifyItemRemoved(int position) => NotifyItemRangeRemoved(position, 1);
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) { foreach (var o in observers.ToList()) o.OnItemRangeRemoved(positionStart, itemCount); }
            public void NotifyItemMoved(int fromPosition, int toPosition) { foreach (var o in observers.ToList()) o.OnItemRangeMoved(fromPosition, toPosition, 1); }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            View itemView;

            protected ViewHolder(View itemView)
            {
                if (itemView == null) throw new ArgumentException("itemView may not be null");
                this.itemView = itemView;
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public View ItemView { get => itemView; set => itemView = value; }
            internal int Position { get; set; } = NoPosition;
            /// <summary>
            /// Both positions are the one from the last bind, while Android lets them differ when
            /// adapter updates are waiting for layout.
            /// </summary>
            public int AdapterPosition => Position;
            public int LayoutPosition => Position;
            public int ItemViewType { get; internal set; }
            public long ItemId { get; internal set; } = NoId;
            public override string ToString() => $"ViewHolder{{position={Position}, type={ItemViewType}}}";
        }

        /// <summary>
        /// Nothing in this RecyclerView calls OnDraw or OnDrawOver, which Android calls whenever
        /// the list draws, and layout does not use the item offsets either.
        /// </summary>
        public abstract class ItemDecoration : Java.Lang.Object
        {
            protected ItemDecoration() { }
            protected ItemDecoration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) =>
                GetItemOffsets(outRect, parent.GetChildViewHolder(view)?.LayoutPosition ?? NoPosition, parent);
            public virtual void GetItemOffsets(Rect outRect, int itemPosition, RecyclerView parent) => outRect.Set(0, 0, 0, 0);
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) => OnDraw(c, parent);
            public virtual void OnDraw(Canvas c, RecyclerView parent) { }
            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state) => OnDrawOver(c, parent);
            public virtual void OnDrawOver(Canvas c, RecyclerView parent) { }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            protected OnScrollListener() { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }

        public abstract class OnFlingListener : Java.Lang.Object
        {
            public abstract bool OnFling(int velocityX, int velocityY);
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal int FirstVisible;

            protected LayoutManager() { }
            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public RecyclerView RecyclerView { get; internal set; }
            public int ChildCount => RecyclerView?.ChildCount ?? 0;
            public int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;
            public View GetChildAt(int index) => RecyclerView?.GetChildAt(index);
            public View FindViewByPosition(int position) => RecyclerView?.FindViewHolderForAdapterPosition(position)?.ItemView;
            public int GetPosition(View view) => RecyclerView?.GetChildAdapterPosition(view) ?? NoPosition;
            public virtual bool CanScrollVertically() => false;
            public virtual bool CanScrollHorizontally() => false;
            public virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            public virtual void ScrollToPosition(int position)
            {
                int count = ItemCount;
                FirstVisible = count == 0 ? 0 : Math.Max(0, Math.Min(position, count - 1));
            }

            public virtual void SmoothScrollToPosition(RecyclerView recyclerView, State state, int position) => ScrollToPosition(position);
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }
        public LinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual int Orientation { get; set; }
        public virtual bool ReverseLayout { get; set; }
        public override bool CanScrollVertically() => Orientation == Vertical;
        public override bool CanScrollHorizontally() => Orientation == Horizontal;

        // Every row exists, so all from the scrolled-to position on count as visible.
        public virtual int FindFirstVisibleItemPosition() => ItemCount == 0 ? RecyclerView.NoPosition : FirstVisible;
        public virtual int FindFirstCompletelyVisibleItemPosition() => FindFirstVisibleItemPosition();
        public virtual int FindLastVisibleItemPosition() => ItemCount - 1;
        public virtual int FindLastCompletelyVisibleItemPosition() => ItemCount - 1;
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        SpanSizeLookup spanSizeLookup = new DefaultSpanSizeLookup();

        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { SpanCount = spanCount; }
        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual int SpanCount { get; set; } = 1;
        public virtual void SetSpanSizeLookup(SpanSizeLookup lookup) { spanSizeLookup = lookup ?? new DefaultSpanSizeLookup(); }

        public abstract class SpanSizeLookup : Java.Lang.Object
        {
            protected SpanSizeLookup() { }
            public abstract int GetSpanSize(int position);
        }

        public sealed class DefaultSpanSizeLookup : SpanSizeLookup
        {
            public override int GetSpanSize(int position) => 1;
        }
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;
        public const int VERTICAL = 1;

        /// <summary>
        /// This decoration draws no divider and adds no offsets, unlike Android's, which draws one
        /// between rows and reserves its size.
        /// </summary>
        public DividerItemDecoration(Context context, int orientation) { Orientation = orientation; }

        public int Orientation { get; private set; }
    }

    public abstract class SnapHelper : RecyclerView.OnFlingListener
    {
        protected RecyclerView RecyclerView { get; private set; }

        public virtual void AttachToRecyclerView(RecyclerView recyclerView)
        {
            if (RecyclerView == recyclerView) return;
            if (RecyclerView != null) RecyclerView.SetOnFlingListener(null);
            RecyclerView = recyclerView;
            if (recyclerView != null)
            {
                if (recyclerView.GetOnFlingListener() != null) throw new InvalidOperationException("An instance of OnFlingListener already set.");
                recyclerView.SetOnFlingListener(this);
            }
        }

        /// <summary>
        /// Flings are always declined and nothing snaps after a scroll, whereas Android's
        /// SnapHelper turns a fling into a scroll to the snap view.
        /// </summary>
        public override bool OnFling(int velocityX, int velocityY) => false;
        public abstract View FindSnapView(RecyclerView.LayoutManager layoutManager);
    }

    public class PagerSnapHelper : SnapHelper
    {
        public PagerSnapHelper() { }
        /// <summary>
        /// The snap view is the row at the first visible position, or at 0 for a non-linear
        /// manager. Android's PagerSnapHelper picks the child nearest the list's centre.
        /// </summary>
        public override View FindSnapView(RecyclerView.LayoutManager layoutManager) => layoutManager.FindViewByPosition((layoutManager as LinearLayoutManager)?.FindFirstVisibleItemPosition() ?? 0);
    }
}
