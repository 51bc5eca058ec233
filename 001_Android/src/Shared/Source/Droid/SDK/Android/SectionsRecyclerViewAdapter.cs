/*
 * Flattens sections into one RecyclerView list where each section is a header followed by its
 * rows. Every position lookup walks the sections from zero, adding one for each header plus that
 * section's row count. GetItemViewType encodes headers as negative types and rows as their section
 * index. OnCreateViewHolder decodes that type, and OnBindViewHolder maps the flat position back to
 * a section and a row index. For sections sized [2,1], positions 0 to 4 are header 0, rows 0-0 and
 * 0-1, header 1, and row 1-0.
 */
using System;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;

namespace com.mivalin.android.core
{

    public abstract class SectionsRecyclerViewAdapter : RecyclerView.Adapter
    {
        public abstract int SectionCount { get; }
        /// <summary>
        /// Sealed so the count always stays consistent with the header-plus-rows layout the other
        /// lookups assume.
        /// </summary>
        public sealed override int ItemCount => getItemsCount();

        public abstract int numberOfItemsInSection(int section);
        public abstract void bindHeaderForSection(HeaderViewHolder holder, int section);
        public abstract void bindRow(RowViewHolder holder, int position, int section);
        public abstract HeaderViewHolder OnCreateHeader(ViewGroup parent, int section);
        public abstract RowViewHolder OnCreateRow(ViewGroup parent, int section);

        #region impl

        /// <summary>
        /// Counts one slot per header plus each section's rows. For [2,1] that is 1+2+1+1 = 5, and
        /// empty sections still contribute their header.
        /// </summary>
        private int getItemsCount()
        {
            var itemsCount = 0;

            for (var i = 0; i < this.SectionCount; i++)
            {
                var sectionCount = numberOfItemsInSection(i);

                itemsCount++; // add section
                itemsCount += sectionCount; // add all its items
            }

            return itemsCount;
        }

        /// <summary>
        /// The holder's runtime type, which comes from the view type, selects header or row
        /// binding.
        /// </summary>
        public sealed override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is HeaderViewHolder)
            {
                // Header i sits at the sum of earlier section sizes plus i. The check happens
                // before advancing, so for [2,1] header 1 matches at 0+2+1 = 3. If no header
                // matches, nothing is bound.
                var currentPos = 0;

                for (var i = 0; i < this.SectionCount; i++)
                {
                    if (currentPos == position)
                    {
                        bindHeaderForSection((holder as HeaderViewHolder), i);
                        return;
                    }

                    currentPos += numberOfItemsInSection(i);
                    currentPos++;
                }
            }
            else if (holder is RowViewHolder)
            {
                // If no section contains the position, section 0 and row 0 are bound.
                var currentPos = 0;

                //section that index starts from
                var startSecIndex = 0;
                var index = 0;

                for (var i = 0; i < this.SectionCount; i++)
                {
                    // The gap is the position of this section's header.
                    var gap = currentPos;

                    // inc to add section header
                    currentPos ++;
                    currentPos += numberOfItemsInSection(i);

                    // The first section whose end passes the position contains it. For position 4
                    // in [2,1], section 1 has gap 3 and ends at 5, so index = 4-3-1 = 0.
                    if (currentPos > position)
                    {
                        startSecIndex = i;

                        // previous num rows and current header in gap
                        index = position - gap - 1;
                        break;
                    }
                }

                bindRow(holder as RowViewHolder, index, startSecIndex);
            }
        }

        public sealed override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Types -1, -2, … are decoded back to header sections 0, 1, …
            if (viewType < 0)
            {
                //negative values are header types
                var startSecIndex = -viewType - 1;

                return OnCreateHeader(parent, startSecIndex);
            }
            // Non-negative types are section indexes, so rows of different sections get separate
            // holders.
            return OnCreateRow(parent, viewType);
        }

        public override int GetItemViewType(int position)
        {
            // Header 0 gets -1 instead of 0 because 0 would be read as a row of section 0.
            if (position == 0)
            {
                // -1 to add header 0, because if a row has type 0 then it will be handled as a header
                return -1;
            }

            var currentPos = 0;

            for (var i = 0; i < this.SectionCount; i++)
            {
                currentPos++;
                currentPos += numberOfItemsInSection(i);

                // A running end equal to the position means the header of section i+1. For [2,1],
                // position 3 gives -(0+2) = -2, which decodes to section 1.
                if (currentPos == position)
                {
                    // -(i + 2) is the header of the next section, because if a section has type 0, it is considered as a row
                    return -(i + 2);
                }

                // For [2,1], position 2 returns 0 and position 4 returns 1.
                if (currentPos > position)
                {
                    return i;
                }
            }

            // Positions past the last item fall back to row type 0.
            return 0;
        }

        #endregion

    }

    public abstract class HeaderViewHolder : RecyclerView.ViewHolder
    {
        public HeaderViewHolder(View itemView) : base(itemView)
        {
        }

        protected HeaderViewHolder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public abstract class RowViewHolder : RecyclerView.ViewHolder
    {
        public RowViewHolder(View itemView) : base(itemView)
        {
        }

        protected RowViewHolder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
