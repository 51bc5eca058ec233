/*
 * Turns the vertical list into a single-selection list, where the selection lives outside the
 * view. A row click hands the new selection, or -1 when the selected row is tapped again, to the
 * callback given to OnInitalize. Writing clickedRowPosition then pushes it to the adapter and
 * redraws only the affected rows. Every refresh first raises RemoveButtonsFromRow so swiped rows
 * drop their buttons. OnInitalize must run before rows are clicked or clickedRowPosition is
 * written, since it creates the adapter and layout manager.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Java.Lang;
using MvvmCross.Binding;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using System;
using MvvmCross.Commands;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    public class BindableGroupRecyclerView : RecyclerView
    {
        public BindableGroupRecyclerAdapter mAdapter { get; private set; }

        private IClickListener clickListener;
        private LinearLayoutManager layoutManager;

        private ItemTouchHelper itemTouchHelper;
        private Action<int> setSelectedRow;

        private int previousPosition;

        private int _clickedRowPosition;

        public event EventHandler RemoveButtonsFromRow;

        /// <summary>
        /// The setter compares against previousPosition, which the last row click recorded before
        /// the callback ran.
        /// </summary>
        public int clickedRowPosition
        {
            get => _clickedRowPosition;
            set
            {
                _clickedRowPosition = value;
                mAdapter.ClickedRowPosition = value;
                handleSelectedRow();
            }
        }
        
        public BindableGroupRecyclerView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public void OnInitalize(IAddRemoveButtonsDelegate buttonsDelegate, Action<int> setSelectedRow)
        {
            this.setSelectedRow = setSelectedRow;
            clickListener = new RecyclerClickListener(onRowClicked);
            mAdapter = new BindableGroupRecyclerAdapter(Context, clickListener);
            mAdapter.buttonsDelegate = buttonsDelegate;
            layoutManager = new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false);
            SetLayoutManager(layoutManager);
            SetAdapter(mAdapter);
        }
        
        private void onRowClicked(View view, int position)
        {
            previousPosition = clickedRowPosition;
            // A tap on the already selected row sends -1, which clears the selection.
            setSelectedRow?.Invoke(clickedRowPosition == position ? -1 : position);
        }
        
        /// <summary>
        /// Both positions set: refresh the span between them. For example, previous 5 and clicked 2
        /// refresh rows 2 to 5, a count of 4. When only one position is set, just that row is
        /// refreshed. When neither is set, every row is refreshed.
        /// </summary>
        private void handleSelectedRow()
        {
            var selectionChange = clickedRowPosition != -1 && previousPosition != -1;
            if (selectionChange)
            {
                var firstView = clickedRowPosition < previousPosition ? clickedRowPosition : previousPosition;
                var lastView = clickedRowPosition > previousPosition ? clickedRowPosition : previousPosition;
                CustomNotifyItemRangeChanged(firstView, lastView - firstView + 1);
            }
            else if (clickedRowPosition != -1)
            {
                CustomNotifyItemRangeChanged(clickedRowPosition, 1);
            }
            else if (previousPosition != -1)
            {
                CustomNotifyItemRangeChanged(previousPosition, 1);
            }
            else
            {
                CustomNotifyItemRangeChanged(0, mAdapter.ItemsSource.Count);
            }

            // Scrolls only when the selected row is not fully on screen.
            if (layoutManager.FindLastCompletelyVisibleItemPosition() < clickedRowPosition ||
                layoutManager.FindFirstCompletelyVisibleItemPosition() > clickedRowPosition)
            {
                layoutManager.ScrollToPosition(clickedRowPosition);
            }
        }

        /// <summary>
        /// -1 means no position, so either argument can be left out.
        /// </summary>
        public void CustomNotifyItemChanged(int position = -1, int anotherPosition = -1)
        {
            RemoveDeleteButtonFromSwipedPos();
            if (position != -1)
                mAdapter.NotifyItemChanged(position);
            if (anotherPosition != -1)
                mAdapter.NotifyItemChanged(anotherPosition);
        }

        private void CustomNotifyItemRangeChanged(int positionStart, int itemCount)
        {
            RemoveDeleteButtonFromSwipedPos();
            if (positionStart != -1 || itemCount != -1)
                mAdapter.NotifyItemRangeChanged(positionStart, itemCount);
        }

        /// <summary>
        /// Raised with null event args. Every refresh calls this first so that rows showing swipe
        /// buttons can reset before they are redrawn.
        /// </summary>
        public void RemoveDeleteButtonFromSwipedPos()
        {
            RemoveButtonsFromRow?.Invoke(this, null);
        }

        /// <summary>
        /// The adapter, layout manager and touch helper are disposed and nulled only on an explicit
        /// dispose. After that, clickedRowPosition can no longer reach the adapter.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (mAdapter != null)
                {
                    mAdapter.Dispose();
                    mAdapter = null;
                }

                clickListener = null;

                if (layoutManager != null)
                {
                    layoutManager.Dispose();
                    layoutManager = null;
                }

                if (itemTouchHelper != null)
                {
                    itemTouchHelper.Dispose();
                    itemTouchHelper = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
