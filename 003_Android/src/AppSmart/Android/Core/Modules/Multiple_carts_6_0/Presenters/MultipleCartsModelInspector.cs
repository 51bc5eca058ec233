/*
 * Holds the display state for the multiple-carts screen: the row list, a full-row flag and a
 * has-carts flag. Every set raises a change notification so bound views refresh. Setting Carts
 * replaces the list reference, but changing items inside the list raises nothing.
 */
using System.Collections.Generic;
using MvvmCross.ViewModels;
using Shared.MivaLin.Model;

namespace Shared
{
    public class MultipleCartsModelInspector : MvxNotifyPropertyChanged, IMultipleCartsModelInspector
    {
        /// <summary>
        /// Starts true. VerifyMultipleCartsViewModel also sets it to true on each refresh.
        /// </summary>
        private bool _isfullRow = true;
        private List<MultipleCartsRow> _carts = new List<MultipleCartsRow>();
        private bool _hasCarts;

        public bool IsFullRow
        {
            get { return _isfullRow; }
            set
            {
                _isfullRow = value;
                RaisePropertyChanged(() => IsFullRow);
            }
        }

        public List<MultipleCartsRow> Carts
        {
            get { return _carts; }
            set
            {
                _carts = value;
                RaisePropertyChanged(() => Carts);
            }
        }

        public bool HasCarts
        {
            get { return _hasCarts; }
            set
            {
                _hasCarts = value;
                RaisePropertyChanged(() => HasCarts);
            }
        }
    }
}
