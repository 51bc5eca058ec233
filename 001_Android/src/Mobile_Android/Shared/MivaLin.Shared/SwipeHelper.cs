/*
 * Adds swipe-to-reveal action buttons to the rows of a RecyclerView and runs their delete and
 * price-override actions. While a row is dragged, OnChildDraw fills the shared buffer with the
 * buttons that apply to that row and paints them in the gap the row leaves. When the swipe
 * completes, OnSwiped copies the buffer into the gesture listener, attaches the click handlers and
 * records the open row in swipedPos. Later touches come through OnTouch: a touch on the open row
 * goes to the gesture detector, and any other touch closes the row. Closing a row means adding its
 * position to recoverQueue and draining it with recoverSwipedItem, which rebinds each row so it
 * redraws in place.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using com.mivalin.android.core.sdk;
using Shared;
using Application = Android.App.Application;
using Paint = Android.Graphics.Paint;

namespace com.mivalin.android.core
{
    /**
     * The structure of will be the next way:     
     *         
     *          delOp
     *       ---------
     *       card holder
     *       ------------------ scrollspace
     *                      |  |
     */

    public class SwipeHelper : ItemTouchHelper.SimpleCallback, View.IOnTouchListener
    {
        /// <summary>
        /// Positions of rows that must be redrawn unswiped, processed first-in first-out by
        /// recoverSwipedItem; -1 entries are allowed and skipped there.
        /// </summary>
        public List<int> recoverQueue;
        internal int BUTTON_WIDTH;
        /// <summary>
        /// Held weakly so the helper does not keep the list alive on its own; every lookup goes
        /// through TryGetTarget.
        /// </summary>
        internal WeakReference<RecyclerView> _weakRecyclerView;
        internal GestureDetector gestureDetector;
        SwipedUnderlayButtonGestureListener gestureListener;
        private IAndroidScannerManager scannerManager;
        /// <summary>
        /// Buttons built during drawing for the row being dragged; OnSwiped copies them and then
        /// empties this list.
        /// </summary>
        private List<UnderlayButton> buffer;
        private bool allowPriceOverride;

        /// <summary>
        /// Adapter position of the row whose buttons are open, or -1 when none is open; touch
        /// handling does nothing while it is negative.
        /// </summary>
        public int swipedPos = -1;

        /// <summary>
        /// Returned by GetSwipeThreshold and recomputed in OnSwiped from the number of revealed
        /// buttons.
        /// </summary>
        private float swipeThreshold = 0.5f;

        public SwipeHelper(Context context, RecyclerView recyclerView, bool allowPriceOverride)
            : base(0, ItemTouchHelper.Left)
        {
            this._weakRecyclerView = new WeakReference<RecyclerView>(recyclerView);
            this.recoverQueue = new List<int>();
            this.gestureListener = new SwipedUnderlayButtonGestureListener();
            this.gestureDetector = new GestureDetector(context, gestureListener);
            // The width of one button, from 75 passed through DpiToPixelConverter, used for
            // scaling the drag and for the threshold.
            BUTTON_WIDTH = DpiToPixelConverter.Convert(75);

            // Scanning is paused while a row is being swiped and resumed when the helper goes
            // idle; see OnSelectedChanged.
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();

            this.allowPriceOverride = allowPriceOverride;
        }

        /// <summary>
        /// Picks the swipe direction from the localized "isLtr" string rather than the Left flag
        /// passed to the base constructor; bool.Parse throws unless that string reads true or false
        /// (in any letter case).
        /// </summary>
        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            int flag;
            if (bool.Parse(LanguageUtils.LocalizedString("isLtr")))
            {
                flag = ItemTouchHelper.Left;
            }
            else
            {
                flag = ItemTouchHelper.Right;
            }
            return MakeMovementFlags(0, flag);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return false;
        }

        /// <summary>
        /// Does not call the base method, so only the scanner pause and resume happen here; other
        /// action states such as drag are ignored.
        /// </summary>
        public override void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
        {
            switch (actionState) {
                case ItemTouchHelper.ActionStateIdle:
                    scannerManager.Resume(fromUser: false);
                    break;
                case ItemTouchHelper.ActionStateSwipe:
                    scannerManager.Pause();
                    break;
            }
        }

        /// <summary>
        /// Does nothing if no button was ever drawn, because the buffer is null until the first
        /// drag paints buttons.
        /// </summary>
        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            if (this.buffer == null) return;

            gestureListener.buttons = new List<UnderlayButton>();
            foreach (UnderlayButton underlayButton in buffer)
            {
                // The listener keeps its own new button instances, so clearing the buffer below
                // leaves the revealed buttons in place.
                var newUnderlayButton = new UnderlayButton(underlayButton);
                gestureListener.buttons.Add(newUnderlayButton);
            }

            clearBuffer();

            int adapterPosition = viewHolder.AdapterPosition;

            // A different row was open before, so it is queued to close; the first swipe queues
            // -1, which recoverSwipedItem skips.
            if (this.swipedPos != adapterPosition)
                recoverQueue.Add(swipedPos);

            this.swipedPos = adapterPosition;

            List<UnderlayButton> buttonsCount = gestureListener.buttons;
            int count = buttonsCount?.Count ?? 0;
            // With 2 buttons and a BUTTON_WIDTH of 150, the threshold becomes 0.5 × 2 × 150 = 150.
            this.swipeThreshold = (0.5f * (count) * this.BUTTON_WIDTH);

            recoverSwipedItem();

            // Handlers are wired only on the listener's copies, one per button type; other types
            // get no action.
            foreach (UnderlayButton button in buttonsCount)
            {
                switch (button.type)
                {
                    case UnderlayButton.Type.Delete:
                        button.onClickEvent += this.deleteItemAction;
                        break;
                    case UnderlayButton.Type.EditPrice:
                        button.onClickEvent += this.overridePriceAction;
                        break;
                }
            }
        }

        public override float GetSwipeThreshold(RecyclerView.ViewHolder viewHolder)
        {
            return swipeThreshold;
        }

        /// <summary>
        /// Sets the fling speed that counts as a swipe to a tenth of the default, so a quick flick
        /// opens the buttons easily.
        /// </summary>
        public override float GetSwipeEscapeVelocity(float defaultValue)
        {
            return 0.1f * defaultValue;
        }

        /// <summary>
        /// Raises the cap on the fling speed that ItemTouchHelper considers to five times the
        /// default.
        /// </summary>
        public override float GetSwipeVelocityThreshold(float defaultValue)
        {
            return 5f * defaultValue;
        }

        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {

            int position = viewHolder.AdapterPosition;
            float newDX = dX;
            View itemView = viewHolder.ItemView;

            var frame = new SmartFrame(itemView.Left, itemView.Right, itemView.Top, itemView.Bottom, itemView.Width, itemView.Height);

            // Rows that are being removed report a negative adapter position and are left
            // unpainted.
            if (position < 0) return;

            if (actionState == ItemTouchHelper.ActionStateSwipe)
            {
                if (viewHolder is BaseRowTemplate) {
                    if (dX > 0 || dX < 0) {
                        // Called on every frame of the drag; the getters return null for a type
                        // already in the buffer, so buttons are not duplicated.
                        instantiateUnderlayButton(viewHolder.AdapterPosition);
                        // Scales the finger movement down to the width of the buttons: with 2
                        // buttons of 150 on a 1000-wide row, a drag of -500 moves the row by -500
                        // × 2 × 150 / 1000 = -150.
                        newDX = dX * buffer.Count * BUTTON_WIDTH / frame.Width;
                        drawButtons(c, frame, buffer, position, newDX);
                    }
                }
            }

            // The row itself is moved by the scaled offset, so it slides only as far as the
            // painted buttons.
            base.OnChildDraw(c, recyclerView, viewHolder, newDX, dY, actionState, isCurrentlyActive);
        }

        public override void OnChildDrawOver(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            base.OnChildDrawOver(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
        }

        /// <summary>
        /// Rebinds each queued row through NotifyItemChanged, which redraws it at rest and hides
        /// its buttons; the queue is empty afterwards.
        /// </summary>
        public void recoverSwipedItem()
        {
            while (recoverQueue.Count > 0)
            {
                int pos = recoverQueue[0];
                // Removes the first matching value, which is the entry at index 0 just read, so
                // the queue drains in order.
                recoverQueue.Remove(pos);
                if (pos > -1)
                {
                    _weakRecyclerView.TryGetTarget(out var recyclerview);
                    recyclerview.GetAdapter().NotifyItemChanged(pos);
                }
            }
        }

        /// <summary>
        /// A negative offset means the row slid left, so the buttons fill the space on its right;
        /// otherwise they fill the left.
        /// </summary>
        private void drawButtons(Canvas c, SmartFrame frame, List<UnderlayButton> buffer, int pos, float dX)
        {
            if (dX < 0) drawButtonsOnRight(c, frame, buffer, pos, dX);
            else drawButtonsOnLeft(c, frame, buffer, pos, dX);
        }

        private void drawButtonsOnRight(Canvas c, SmartFrame frame, List<UnderlayButton> buffer, int pos, float dX)
        {
            float right = frame.Right;
            // Splits the revealed width equally and lays buttons out from the right edge inward:
            // with offset -150 and 2 buttons each gets 75, and the first buffer entry (Delete)
            // sits at the far right.
            float dButtonWidth = (-1) * dX / buffer.Count;
            foreach (UnderlayButton button in buffer)
            {
                float left = right - dButtonWidth;
                button.onDraw(c, new RectF(left, frame.Top, right, frame.Bottom), pos);
                right = left;
            }
        }

        private void drawButtonsOnLeft(Canvas c, SmartFrame frame, List<UnderlayButton> buffer, int pos, float dX)
        {
            float x = frame.Left;
            // Mirror of the right-side layout: buttons are laid out from the left edge outward,
            // each dX divided by the button count wide.
            float dButtonWidth = (dX / buffer.Count);
            foreach (UnderlayButton button in buffer)
            {
                float left = dButtonWidth + x;
                button.onDraw(c, new RectF(x, frame.Top, left, frame.Bottom), pos);
                x = left;
            }

        }


        /// <summary>
        /// Fills the buffer in a fixed order, Delete first and then price override, and creates the
        /// buffer on first use.
        /// </summary>
        public void instantiateUnderlayButton(int position)
        {
            if (this.buffer == null)
                this.buffer = new List<UnderlayButton>();

            UnderlayButton deleteUnderlayButton = this.getDeleteUnderlayButton();
            if (deleteUnderlayButton != null)
                this.buffer.Add(deleteUnderlayButton);

            UnderlayButton overridePriceButton = this.getOverridePriceButton(position);
            if (overridePriceButton != null)
                this.buffer.Add(overridePriceButton);
        }

        private void clearBuffer()
        {
            if (this.buffer == null) return;
            foreach (var button in this.buffer)
            {
                button.onClickEvent -= this.overridePriceAction;
                button.onClickEvent -= this.deleteItemAction;
            }

            this.buffer.Clear();
        }

        private UnderlayButton getDeleteUnderlayButton()
        {
            // Returns null when a Delete button is already buffered, which keeps per-frame calls
            // from adding a second one.
            if (this.buffer != null && this.buffer.Count > 0)
            {
                foreach (var underlayButton in this.buffer)
                {
                    if (underlayButton.type == UnderlayButton.Type.Delete)
                        return null;
                }
            }
            Android.Graphics.Color color = new Android.Graphics.Color(ContextCompat.GetColor(Application.Context, Resource.Color.deleteItemButtonGradientEnd));
            string text = LanguageUtils.LocalizedString("underlayButtonRemove");
            int imageResId = Resource.Drawable.TrashCanSmall;
            UnderlayButton button = new UnderlayButton(text, imageResId, color, UnderlayButton.Type.Delete);
            return button;
        }
        /// <summary>
        /// Closes the open row before asking the adapter to delete the row at the position the
        /// button reports.
        /// </summary>
        private void deleteItemAction(object sender, int pos)
        {
            this.recoverQueue.Add(this.swipedPos);
            this.swipedPos = -1;
            recoverSwipedItem();
            _weakRecyclerView.TryGetTarget(out var recyclerView);
            var adapter = (recyclerView.GetAdapter() as BindableGroupRecyclerAdapter);
            adapter.DeleteItemInPosition(pos);
        }

        private UnderlayButton getOverridePriceButton(int position)
        {
            if (this.buffer != null && this.buffer.Count > 0)
            {
                foreach (var underlayButton in this.buffer)
                {
                    if (underlayButton.type == UnderlayButton.Type.EditPrice)
                        return null;
                }
            }

            _weakRecyclerView.TryGetTarget(out var recyclerView);
            var adapter = (recyclerView.GetAdapter() as BindableGroupRecyclerAdapter);
            // An out-of-range position yields no price button rather than an index error.
            if (position < 0 || position >= adapter.ItemsSource.Count)
                return null;

            var item = adapter.ItemsSource[position];
            bool isWeight = item.type == ScannedItemType.QuantityItem;
            bool isByWeight = item.type == ScannedItemType.ByWeight;
            // Price override is offered only when enabled in the constructor and never for
            // QuantityItem or ByWeight items.
            if (!this.allowPriceOverride || isWeight || isByWeight)
                return null;

            Android.Graphics.Color color = new Android.Graphics.Color(ContextCompat.GetColor(Application.Context, Resource.Color.OverridePriceUnderlayButtonColor));
            string text = LanguageUtils.LocalizedString("underlayButtonOverridePrice");
            int imageResId = Resource.Drawable.overridePriceIcon;
            UnderlayButton button = new UnderlayButton(text, imageResId, color, UnderlayButton.Type.EditPrice);
            return button;
        }

        /// <summary>
        /// Same closing sequence as deleteItemAction, then hands the position to the adapter's
        /// price override.
        /// </summary>
        private void overridePriceAction(object sender, int pos)
        {
            this.recoverQueue.Add(this.swipedPos);
            this.swipedPos = -1;
            recoverSwipedItem();
            _weakRecyclerView.TryGetTarget(out var recyclerView);

            var adapter = (recyclerView.GetAdapter() as BindableGroupRecyclerAdapter);

            adapter.OverridePrice(pos);
        }

        /// <summary>
        /// Returning false lets the RecyclerView keep handling the touch normally, including
        /// scrolling.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            this.OnTouchListenerEvent(v, e);
            return false;
        }

        private void OnTouchListenerEvent(object sender, MotionEvent e)
        {
            if (e == null || this.swipedPos < 0)
                return;

            RecyclerView recyclerView = null;
            _weakRecyclerView?.TryGetTarget(out recyclerView);
            if (recyclerView == null) return;

            // Any move, such as a scroll, closes the open row at once.
            if (e.Action == MotionEventActions.Move)
            {
                recoverSwipedItem();
                return;
            }

            var viewHolder = recyclerView.FindViewHolderForAdapterPosition(this.swipedPos);
            if (viewHolder == null)
                return;

            View itemView = viewHolder.ItemView;

            if (itemView == null)
                return;

            //size of the view
            var itemRect = new Rect();
            // Screen coordinates of the open row, compared below with the event's raw screen
            // coordinates.
            itemView.GetGlobalVisibleRect(itemRect);
            var smartFrame = new SmartFrame(itemRect.Left, itemRect.Right, itemRect.Top, itemRect.Bottom, 0, 0);
            itemView = null;
            itemRect.Dispose();
            itemRect = null;

            //scroll location
            Point point = new Point((int)e.RawX, (int)e.RawY);

            if (e.Action != MotionEventActions.Down && e.Action != MotionEventActions.Up && e.Action != MotionEventActions.Move)
                return;

            var diffTop = smartFrame.Top - point.Y;
            var diffBottom = smartFrame.Bottom - point.Y;
            // Only the vertical band is checked: a touch anywhere between the row's top and bottom
            // goes to the gesture detector, which holds the revealed buttons; a touch elsewhere
            // closes the row.
            if (diffTop < 0 && diffBottom > 0)
            {
                gestureDetector.OnTouchEvent(e);
            }
            else
            {
                recoverQueue.Add(swipedPos);
                this.swipedPos = -1;
                recoverSwipedItem();
            }
            point.Dispose();
        }

        /// <summary>
        /// Detaches the touch listener from the list and disposes the gesture objects; after this
        /// the queue and the list reference are null, so the helper must not be used again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _weakRecyclerView.TryGetTarget(out var recyclerView);
                if (recyclerView != null)
                {
                    recyclerView.SetOnTouchListener(null);
                }

                recoverQueue = null;
                _weakRecyclerView = null;
                if (gestureDetector != null)
                {
                    gestureDetector.Dispose();
                    gestureDetector = null;
                }
                if (gestureListener != null)
                {
                    gestureListener.Dispose();
                    gestureListener = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
