/*
 * Adapter that shows item errors in up to four sections (scanning, linked item, gift card and
 * markdown), each drawn as one row that holds its own inner list. SectionCount gives row positions
 * only to the non-empty lists, in that fixed order, and stores them in the section index fields
 * that OnBindViewHolder matches against. Actions on inner rows come back through handleItem and
 * removeItem, which record the position and raise the public events. The refresh setter later
 * redraws that position.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;
using Shared;
using Android.Widget;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Shared.MivaLin.Views;

namespace com.mivalin.android.core.ListViews
{
    public class ItemErrorSectionsAdapter : RecyclerView.Adapter
    {

        public event EventHandler<ItemErrorDto> handleItemEvent;
        public event EventHandler<ItemErrorDto> removeItemEvent;
        /// <summary>
        /// Position of each section in the outer list, or -1 when the section is absent; rebuilt on
        /// every SectionCount read.
        /// </summary>
        int scanningErrorSection = -1, linkedItemSection = -1, giftCardSection = -1, markdownItemSection = -1;

        ItemErrorContainer _container;
        public ItemErrorContainer container
        {
            get { return _container; }
            set
            {
                _container = value;
                // Replacing the container redraws all sections; the indices are recomputed when
                // RecyclerView reads ItemCount again.
                NotifyDataSetChanged();
            }
        }

        int currentlyHandledPosition = -1;
        /// <summary>
        /// Write-only trigger: any assigned value redraws the last handled position and then the
        /// whole list, and clears the position. Reading always gives false.
        /// </summary>
        public bool refresh
        {
            get { return false; }
            set
            {
                if (currentlyHandledPosition != -1)
                {
                    NotifyItemChanged(currentlyHandledPosition);
                }
                currentlyHandledPosition = -1;
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Example: with only linked-item and markdown errors, linkedItemSection becomes 0 and
        /// markdownItemSection 1, the other two stay -1, and the count is 2. A null container gives
        /// 0 sections.
        /// </summary>
        public int SectionCount
        {
            get
            {
                int _sectionCount = 0;
                scanningErrorSection = -1;
                linkedItemSection = -1;
                giftCardSection = -1;
                markdownItemSection = -1;
                if (container == null) { return 0; }

                if (container.itemErrorDtos != null && container.itemErrorDtos.Count > 0)
                {
                    scanningErrorSection = _sectionCount;
                    _sectionCount++;
                }

                if (container.linkedItemErrorDtos != null && container.linkedItemErrorDtos.Count > 0)
                {
                    linkedItemSection = _sectionCount;
                    _sectionCount++;
                }

                if (container.onlineItemErrorDtos != null && container.onlineItemErrorDtos.Count > 0)
                {
                    giftCardSection = _sectionCount;
                    _sectionCount++;
                }

                if (container.markdownItemErrorDtos != null && container.markdownItemErrorDtos.Count > 0)
                {
                    markdownItemSection = _sectionCount;
                    _sectionCount++;
                }
                return _sectionCount;
            }
        }

        /// <summary>
        /// Each section is one row, so reading ItemCount also refreshes the section indices that
        /// OnBindViewHolder relies on.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                return SectionCount;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as ItemErrorSectionViewHolder;



            List<ItemErrorDto> errorList = new List<ItemErrorDto>();
            string title = null;
            string multiLanguageSubtitle = null;

            // A position that matches no section leaves the list empty and the title null, and the
            // subtitle shows only the asterisk.
            if (position == scanningErrorSection)
            {
                errorList.AddRange(container.itemErrorDtos);
                title = LanguageUtils.LocalizedString("errorOfflineScanningErrorTitle");
                multiLanguageSubtitle = LanguageUtils.LocalizedString("errorOfflineScanningErrorSubtitle");
            }
            else if (position == linkedItemSection)
            {
                errorList.AddRange(container.linkedItemErrorDtos);
                title = LanguageUtils.LocalizedString("errorOfflineLinkedItemTitle");
                multiLanguageSubtitle = LanguageUtils.LocalizedString("errorOfflineLinkedItemSubtitle");
            }
            else if (position == giftCardSection)
            {
                errorList.AddRange(container.onlineItemErrorDtos);
                title = LanguageUtils.LocalizedString("errorOfflineGiftCardTitle");
                multiLanguageSubtitle = LanguageUtils.LocalizedString("errorOfflineGiftCardSubtitle");
            }
            else if (position == markdownItemSection)
            {
                errorList.AddRange(container.markdownItemErrorDtos);
                title = LanguageUtils.LocalizedString("errorOfflineMarkdownItemTitle");
                multiLanguageSubtitle = LanguageUtils.LocalizedString("errorOfflineMarkdownItemSubtitle");
            }

            // The adapter's private handlers are passed in so that actions on inner rows reach the
            // public events.
            viewHolder.initializeRecycler(errorList, handleItem, removeItem);

            var asterix = new SpannableString("*" + multiLanguageSubtitle);  // "*" goes first.
            // Only the first character, the asterisk, is red; ExclusiveExclusive keeps the span
            // from spreading to text inserted at its edges.
            asterix.SetSpan(new ForegroundColorSpan(Color.Red), 0, 1, SpanTypes.ExclusiveExclusive);

            viewHolder.titleTextView.Text = title;
            viewHolder.instructionsTextView.SetText(asterix, TextView.BufferType.Spannable);
        }




        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // All rows share one layout, so viewType is not used.
            var sectionView = Android.Views.LayoutInflater.From(parent.Context).Inflate(Resource.Layout.section_item_error, parent, false);
            var holder = new ItemErrorSectionViewHolder(sectionView);

            return holder;
        }

        /// <summary>
        /// The position is kept so the next refresh assignment can redraw that row.
        /// </summary>
        private void handleItem(ItemErrorDto itemError, int position)
        {
            currentlyHandledPosition = position;
            handleItemEvent?.Invoke(this, itemError);
        }

        private void removeItem(ItemErrorDto itemError, int position)
        {
            currentlyHandledPosition = position;
            removeItemEvent?.Invoke(this, itemError);
        }
    }
}
