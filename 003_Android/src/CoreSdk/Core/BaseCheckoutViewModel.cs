/*
 * Exposes the checkout item-count text as a bindable property that raises a change notification on
 * each assignment.
 */
namespace Shared {
    public abstract class BaseCheckoutViewModel: MenuViewModel {
        protected string _totalItems;
        
        public string TotalItems {
            get {
                return _totalItems;
            }
            set {
                _totalItems = value;
                RaisePropertyChanged (() => TotalItems);
            }
        }
        
    }
}
