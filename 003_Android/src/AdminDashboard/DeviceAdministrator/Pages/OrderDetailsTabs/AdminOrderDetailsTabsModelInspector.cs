/*
 * Holds an order's scanned items and intervention results as observable lists, and builds
 * reordered copies of the scanned items for display. Setting ScannedItems also points
 * SortedScannedItems at that same list, so any earlier sort is dropped until SortItems runs again.
 * Each sort copies ScannedItems into a new list and assigns it to SortedScannedItems, which raises
 * the change notification and leaves ScannedItems in scan order. Clear empties both source lists
 * in place.
 */
using System;
using System.Collections.Generic;
using MvvmCross.ViewModels;
using Shared.MivaLin.Views.Converters;

namespace Shared
{
    public class AdminOrderDetailsTabsModelInspector : MvxNotifyPropertyChanged, IAdminOrderDetailsTabsModelInspector
    {
        #region Observable attributes
        private List<ScannedItem> _scannedItems;

        public List<ScannedItem> ScannedItems
        {
            get
            {
                return _scannedItems;
            }
            set
            {
                _scannedItems = value;
                // This is the same list instance, not a copy, so until a sort runs, clearing or
                // mutating ScannedItems also changes the displayed list.
                SortedScannedItems = value;
                RaisePropertyChanged(() => ScannedItems);
            }
        }

        private List<ScannedItem> _sortedScannedItems;

        public List<ScannedItem> SortedScannedItems
        {
            get
            {
                return _sortedScannedItems;
            }
            set
            {
                _sortedScannedItems = value;
                RaisePropertyChanged(() => SortedScannedItems);
            }
        }

        /// <summary>
        /// Enum values without a case leave SortedScannedItems as it is. Every sort needs
        /// ScannedItems to be non-null, because the List copy constructor throws on null.
        /// </summary>
        public void SortItems(ProductsFloatingSubmenuType type)
        {
            switch (type)
            {
                case ProductsFloatingSubmenuType.ScanOrder:
                    SortByScanOrder();
                    break;
                case ProductsFloatingSubmenuType.Reliability:
                    SortByReliability();
                    break;
                case ProductsFloatingSubmenuType.Price:
                    SortByPrice();
                    break;
                case ProductsFloatingSubmenuType.Alphabetically:
                    SortByAlphabetic();
                    break;
            }
        }

        void SortByScanOrder()
        {
            // No reordering happens here, but the fresh copy is a new reference, so bindings see a
            // change and a previous sort is undone.
            var sortedItems = new List<ScannedItem>(ScannedItems);
            SortedScannedItems = sortedItems;
        }

        void SortByReliability()
        {
            var sortedItems = new List<ScannedItem>(ScannedItems);
            // Sorts ascending by the integer value of each item's converted reliability. A new
            // converter is created for every comparison.
            sortedItems.Sort((a, b) =>
            {
                var converter = new ReliabilityConverter();
                var reliabilityA = converter.ConvertReliability(a);
                var reliabilityB = converter.ConvertReliability(b);
                return ((int)reliabilityA).CompareTo((int)reliabilityB);
            });
            
            SortedScannedItems = sortedItems;
        }

        void SortByPrice()
        {
            var sortedItems = new List<ScannedItem>(ScannedItems);
            // Sorts descending by price: the cheaper item compares as greater, so prices 2, 5, 3
            // end up as 5, 3, 2.
            sortedItems.Sort((a, b) => a.price < b.price ? 1 : (a.price > b.price ? -1 : 0));
            
            SortedScannedItems = sortedItems;
        }

        void SortByAlphabetic()
        {
            var sortedItems = new List<ScannedItem>(ScannedItems);
            sortedItems.Sort((a, b) =>
                {
                    var converter = new ItemNameConverter();
                    string nameA = converter.Convert(a);
                    string nameB = converter.Convert(b);
                    // Uses string.Compare's culture-sensitive ordering, in which a null name sorts
                    // before any string.
                    return string.Compare(nameA, nameB);
                });

            SortedScannedItems = sortedItems;
        }

        private List<AbstractInterventionResult> _interventionResults;

        public List<AbstractInterventionResult> InterventionResults
        {
            get
            {
                return _interventionResults;
            }
            set
            {
                _interventionResults = value;
                RaisePropertyChanged(() => InterventionResults);
            }
        }

        #endregion

        /// <summary>
        /// Clears the lists in place without raising notifications, so anything else holding these
        /// list references sees them emptied.
        /// </summary>
        public void Clear()
        {
            InterventionResults?.Clear();
            ScannedItems?.Clear();
        }
    }
}
