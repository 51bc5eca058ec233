/*
 * Bindable holder for one linked-item display, made up of a title, a subtitle and an item list.
 * Each setter stores the value and raises an MvvmCross property-changed notification for that
 * property.
 */
using MvvmCross.ViewModels;
using System.Collections.Generic;

namespace Shared
{
    public class LinkedItemModelInspector : MvxNotifyPropertyChanged, ILinkedItemModelInspector
    {
        private string _title { get; set; }
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        private string _subtitle { get; set; }
        public string Subtitle
        {
            get
            {
                return _subtitle;
            }
            set
            {
                _subtitle = value;
                RaisePropertyChanged(() => Subtitle);
            }
        }

        private List<LinkedItem> _items { get; set; }
        public List<LinkedItem> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        /// <summary>
        /// Resets the backing members directly rather than going through the setters, so no
        /// property-changed notifications are raised and bound views are not told about the cleared
        /// values.
        /// </summary>
        public void clear() {
            _title = null;
            _subtitle = null;
            _items = null;
        }
    }
}
