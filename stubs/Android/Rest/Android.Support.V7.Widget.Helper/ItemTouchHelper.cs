// Stand-in for the Android Support library: Android.Support.V7.Widget.Helper.ItemTouchHelper. It is kept on the RecyclerView it is
// attached to; a swipe of a row (from the host program) runs its callback as a real swipe would.
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V7.Widget.Helper
{
    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Up = 1;
        public const int Down = 2;
        public const int Left = 4;
        public const int Right = 8;
        public const int Start = 16;
        public const int End = 32;
        public const int ActionStateIdle = 0;
        public const int ActionStateSwipe = 1;
        public const int ActionStateDrag = 2;

        readonly Callback callback;
        RecyclerView recyclerView;

        public ItemTouchHelper(Callback callback) { this.callback = callback; }
        protected ItemTouchHelper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool Equals(Java.Lang.Object obj) => ReferenceEquals(this, obj);

        /// <summary>
        /// Only the decoration is added here. Android also registers touch and child-attach
        /// listeners on the list, so here a finger on a row moves nothing and only PerformSwipe
        /// swipes.
        /// </summary>
        public virtual void AttachToRecyclerView(RecyclerView recyclerView)
        {
            if (this.recyclerView == recyclerView) return;
            this.recyclerView?.RemoveItemDecoration(this);
            this.recyclerView = recyclerView;
            recyclerView?.AddItemDecoration(this);
        }

        /// <summary>
        /// The callback's drag flags are not checked here. Android returns without selecting when
        /// the callback allows no drag, and otherwise moves the row with the touch.
        /// </summary>
        public virtual void StartDrag(RecyclerView.ViewHolder viewHolder)
        {
            if (recyclerView == null || viewHolder == null) return;
            callback?.OnSelectedChanged(viewHolder, ActionStateDrag);
        }

        /// <summary>
        /// As with StartDrag, the swipe flags are not checked and no movement follows the
        /// selection, unlike Android.
        /// </summary>
        public virtual void StartSwipe(RecyclerView.ViewHolder viewHolder)
        {
            if (recyclerView == null || viewHolder == null) return;
            callback?.OnSelectedChanged(viewHolder, ActionStateSwipe);
        }

        public virtual void OnChildViewAttachedToWindow(View view) { }
        public virtual void OnChildViewDetachedFromWindow(View view) { }

        // A full swipe of the row in the direction (Left/Right/Up/Down), if the callback allows it:
        // selection, drawing at the swiped-out offset, OnSwiped, back to idle. What the callback drew under the row stays shown.
        internal bool PerformSwipe(RecyclerView.ViewHolder holder, int direction)
        {
            if (callback == null || recyclerView == null || !callback.IsItemViewSwipeEnabled) return false;
            int flags = callback.GetAbsoluteMovementFlags(recyclerView, holder);
            int swipeFlags = (flags >> (ActionStateSwipe * 8)) & 0xFF;
            if ((swipeFlags & direction) == 0) return false;
            var canvas = new Canvas();
            // The row moves out by its size; a row not laid out yet counts as screen wide.
            var metrics = Android.Content.Res.Resources.System.DisplayMetrics;
            int width = holder.ItemView.Width > 0 ? holder.ItemView.Width : recyclerView.Width > 0 ? recyclerView.Width : metrics.WidthPixels;
            int height = holder.ItemView.Height > 0 ? holder.ItemView.Height : width / 5;
            float dX = direction == Left ? -width : direction == Right ? width : 0;
            float dY = direction == Up ? -height : direction == Down ? height : 0;
            callback.OnSelectedChanged(holder, ActionStateSwipe);
            callback.OnChildDraw(canvas, recyclerView, holder, dX, dY, ActionStateSwipe, true);
            callback.OnChildDrawOver(canvas, recyclerView, holder, dX, dY, ActionStateSwipe, true);
            callback.OnSwiped(holder, direction);
            recyclerView.KeepUnderlay(holder, canvas);
            callback.OnSelectedChanged(null, ActionStateIdle);
            callback.ClearView(recyclerView, holder);
            return true;
        }

        public abstract class Callback : Java.Lang.Object
        {
            const int RelativeDirFlags = Start | End | ((Start | End) << 8) | ((Start | End) << 16);

            protected Callback() { }
            protected Callback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);

            public virtual bool IsItemViewSwipeEnabled => true;
            public virtual float GetSwipeThreshold(RecyclerView.ViewHolder viewHolder) => 0.5f;
            public virtual float GetSwipeEscapeVelocity(float defaultValue) => defaultValue;
            public virtual float GetSwipeVelocityThreshold(float defaultValue) => defaultValue;
            public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState) { }
            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
            {
                viewHolder.ItemView.TranslationX = 0;
                viewHolder.ItemView.TranslationY = 0;
            }
            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
            {
                viewHolder.ItemView.TranslationX = dX;
                viewHolder.ItemView.TranslationY = dY;
            }
            public virtual void OnChildDrawOver(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }

            internal int GetAbsoluteMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
            {
                int flags = GetMovementFlags(recyclerView, viewHolder);
                int abs = flags & ~RelativeDirFlags;
                bool rtl = recyclerView.LayoutDirection == LayoutDirection.Rtl;
                for (int shift = 0; shift <= 16; shift += 8)
                {
                    int f = flags >> shift;
                    if ((f & Start) != 0) abs |= (rtl ? Right : Left) << shift;
                    if ((f & End) != 0) abs |= (rtl ? Left : Right) << shift;
                }
                return abs;
            }

            public static int MakeFlag(int actionState, int directions) => directions << (actionState * 8);

            public static int MakeMovementFlags(int dragFlags, int swipeFlags) =>
                MakeFlag(ActionStateIdle, swipeFlags | dragFlags) | MakeFlag(ActionStateSwipe, swipeFlags) | MakeFlag(ActionStateDrag, dragFlags);
        }

        public abstract class SimpleCallback : Callback
        {
            int dragDirs, swipeDirs;

            protected SimpleCallback(int dragDirs, int swipeDirs) { this.dragDirs = dragDirs; this.swipeDirs = swipeDirs; }
            protected SimpleCallback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public virtual int GetDragDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => dragDirs;
            public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => swipeDirs;
            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) =>
                MakeMovementFlags(GetDragDirs(recyclerView, viewHolder), GetSwipeDirs(recyclerView, viewHolder));
        }
    }
}
