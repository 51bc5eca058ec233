/*
 * Subclasses the support-library ItemTouchHelper without changing its behaviour: every member here
 * only calls the base implementation with the same arguments and returns its result. Swipe and
 * drag handling is therefore driven entirely by the ItemTouchHelper.Callback passed to the
 * constructor. Logic can be added to any override, and keeping the base call preserves the stock
 * behaviour.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;

namespace com.mivalin.android.core
{
    public class MyItemTouceHelper : ItemTouchHelper
    {
        /// <summary>
        /// The callback decides which directions are allowed and reacts to moves and swipes; it is
        /// handed straight to the base class.
        /// </summary>
        public MyItemTouceHelper(ItemTouchHelper.Callback callback) : base(callback)
        {

        }

        /// <summary>
        /// Constructor the Xamarin.Android runtime uses to create a managed peer for an existing
        /// Java object; transfer says who owns the JNI handle.
        /// </summary>
        protected MyItemTouceHelper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// These three properties belong to the Java binding layer and return the base values
        /// unchanged.
        /// </summary>
        public override Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return base.JniPeerMembers; }
        }

        protected override IntPtr ThresholdClass
        {
            get { return base.ThresholdClass; }
        }

        protected override System.Type ThresholdType
        {
            get { return base.ThresholdType; }
        }

        /// <summary>
        /// Attaching registers the helper as item decoration and touch listener on the
        /// RecyclerView, so the base call must stay for swipes and drags to work.
        /// </summary>
        public override void AttachToRecyclerView(RecyclerView recyclerView)
        {
            base.AttachToRecyclerView(recyclerView);
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override bool Equals(Java.Lang.Object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Both GetItemOffsets overloads, like the OnDraw and OnDrawOver pairs below, mirror the
        /// RecyclerView.ItemDecoration API and defer to the base.
        /// </summary>
        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);
        }

        public override void GetItemOffsets(Rect outRect, int itemPosition, RecyclerView parent)
        {
            base.GetItemOffsets(outRect, itemPosition, parent);
        }

        public override void OnChildViewAttachedToWindow(View view)
        {
            base.OnChildViewAttachedToWindow(view);
        }

        public override void OnChildViewDetachedFromWindow(View view)
        {
            base.OnChildViewDetachedFromWindow(view);
        }

        public override void OnDraw(Canvas c, RecyclerView parent)
        {
            base.OnDraw(c, parent);
        }

        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDraw(c, parent, state);
        }

        public override void OnDrawOver(Canvas c, RecyclerView parent)
        {
            base.OnDrawOver(c, parent);
        }

        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDrawOver(c, parent, state);
        }

        /// <summary>
        /// StartDrag and StartSwipe begin a manual drag or swipe for the holder, subject to the
        /// callback's rules.
        /// </summary>
        public override void StartDrag(RecyclerView.ViewHolder viewHolder)
        {
            base.StartDrag(viewHolder);
        }

        public override void StartSwipe(RecyclerView.ViewHolder viewHolder)
        {
            base.StartSwipe(viewHolder);
        }

        public override string ToString()
        {
            return base.ToString();
        }

        protected override Java.Lang.Object Clone()
        {
            return base.Clone();
        }

        /// <summary>
        /// Dispose must keep calling base so the Java peer handle is released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void JavaFinalize()
        {
            base.JavaFinalize();
        }
    }
}
