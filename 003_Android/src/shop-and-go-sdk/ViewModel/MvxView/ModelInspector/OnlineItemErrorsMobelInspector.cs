/*
 * Sorts item errors into linked, online and markdown groups for the view and tracks whether any of
 * them still need attention. split builds the container from a fresh list. refresh rebuilds it
 * from the current container, keeping only entries not marked handled. Both raise change
 * notifications through the container and DoneWithItems setters, so bound views update after
 * either call. refresh reads the existing container, so split must have run first.
 */
using System.Collections.Generic;
using MvvmCross.Converters;
using MvvmCross.ViewModels;
using Shared.MivaLin.Views;

namespace Shared.MivaLin.ViewModel.ModelInspector
{
    public class OnlineItemErrorsMobelInspector : MvxNotifyPropertyChanged, IOnlineItemErrorsMobelInspector
    {
        public bool shouldMoveForeward { get; set; }


        /// <summary>
        /// Backing storage for container; the public property adds the change notification.
        /// </summary>
        private ItemErrorContainer _container { get; set; }
        public ItemErrorContainer container
        {
            get { return _container; }
            private set
            {
                _container = value;
                RaisePropertyChanged(() => this.container);
            }
        }

        private bool _doneWithItems;
        public bool DoneWithItems
        {
            get { return _doneWithItems; }
            set
            {
                _doneWithItems = value;
                RaisePropertyChanged(() => this.DoneWithItems);
            }
        }
            
        /// <summary>
        /// Getter-only and never assigned here; refresh raises a change for it as a signal, not to
        /// report a new value.
        /// </summary>
        public bool needsToRefresh { get; }

        public void split(List<ItemErrorDto> items)
        {
            var excludedItems = new List<ItemErrorDto>();
            var linkedItems = new List<LinkedItemErrorDto>();
            var onlineItems = new List<OnlineItemErrorDto>();
            var markdownItems = new List<MarkdownItemErrorDto>();

            // Stays true only if no linked, online or markdown error is found, so an empty list
            // gives DoneWithItems true.
            bool doneWithItems = true;

            foreach (var item in items)
            {
                // Matched by runtime type; any other ItemErrorDto goes into the excluded group and
                // does not keep DoneWithItems false.
                switch (item)
                {
                    case LinkedItemErrorDto linkedItem:
                        linkedItems.Add(linkedItem);
                        doneWithItems = false;
                        break;
                    case OnlineItemErrorDto onlineItem:
                        onlineItems.Add(onlineItem);
                        doneWithItems = false;
                        break;
                    case MarkdownItemErrorDto markdownItem:
                        markdownItems.Add(markdownItem);
                        doneWithItems = false;
                        break;
                    default:
                        excludedItems.Add(item);
                        break;
                }
            }

            // The container is set before DoneWithItems, so anything reacting to DoneWithItems
            // sees the new groups already in place.
            this.container = new ItemErrorContainer( excludedItems, linkedItems, onlineItems, markdownItems );
            this.DoneWithItems = doneWithItems;
        }

        public void refresh()
        {
            setContainer();
            // Raised after the rebuild, so listeners read the updated container.
            RaisePropertyChanged(() => this.needsToRefresh);
        }



        private void setContainer()
        {
            // Without a linked list nothing is rebuilt, and the container and DoneWithItems keep
            // their values.
            if (this.container.linkedItemErrorDtos == null)
            {
                return;
            }

            bool doneWithItems = true;

            List<LinkedItemErrorDto> linkedItems = new List<LinkedItemErrorDto>();
 
            if (container.linkedItemErrorDtos.Count > 0)
            {
                foreach (LinkedItemErrorDto linkedItem in container.linkedItemErrorDtos)
                {
                    // A null entry does not count as handled, so it is kept and keeps
                    // DoneWithItems false.
                    if (linkedItem?.handled == true)
                    {
                        continue;
                    }

                    doneWithItems = false;
                    linkedItems.Add(linkedItem);
                }
            }

            List<OnlineItemErrorDto> onlineItems = new List<OnlineItemErrorDto>();
            if (container.onlineItemErrorDtos.Count > 0)
            {
                foreach (OnlineItemErrorDto onlineItem in container.onlineItemErrorDtos)
                {
                    if (onlineItem?.handled == true)
                    {
                        continue;
                    }

                    doneWithItems = false;
                    onlineItems.Add(onlineItem);
                }
            }

            List<MarkdownItemErrorDto> markdownItems = new List<MarkdownItemErrorDto>();
            if (container.markdownItemErrorDtos.Count > 0)
            {
                foreach (MarkdownItemErrorDto markdownItem in container.markdownItemErrorDtos)
                {
                    if (markdownItem?.handled == true)
                    {
                        continue;
                    }

                    doneWithItems = false;
                    markdownItems.Add(markdownItem);
                }
            }
            // The excluded errors are carried over unchanged from the current container.
            this.container = new ItemErrorContainer(container.itemErrorDtos, linkedItems, onlineItems, markdownItems);
            this.DoneWithItems = doneWithItems;
        }
    }
}
