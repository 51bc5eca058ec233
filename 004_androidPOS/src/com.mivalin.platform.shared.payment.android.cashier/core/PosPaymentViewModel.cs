using Shared;

namespace com.mivalin.payment.cashier.core
{
    public class PosPaymentViewModel : PosPaymentViewModelBase
    {
        private bool _postFinished;
        public bool PostFinished
        {
            get
            {
                return _postFinished;
            }
            set
            {
                _postFinished = value;
                RaisePropertyChanged(() => PostFinished);
            }
        }

        public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.WriteViewModelAttributes(viewModelAttributesMediator);
            viewModelAttributesMediator.PutBoolean(POST_ORDER_FINISHED_ATTR, _postFinished);
        }

        public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.ReadViewModelAttributes(viewModelAttributesMediator);
            _postFinished = viewModelAttributesMediator.GetBoolean(POST_ORDER_FINISHED_ATTR, false);
        }

        // The order is posted to the till once, when the payment screen opens; then the shopper pays at the cashier.
        protected override void load()
        {
            if (!PostFinished)
            {
                postOrder();
            }
        }

        protected override bool showHud()
        {
            return true;
        }

        protected override void setFinishedWithBags()
        {
            PostFinished = true;
            // the till shows what the post covers (a split bill's first payment: its part only)
            Price = GetSmartOrder().totalPrice.ToString();
        }
    }
}
