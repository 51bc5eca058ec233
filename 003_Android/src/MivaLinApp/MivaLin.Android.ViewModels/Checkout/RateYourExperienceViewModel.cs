/*
 * Screen model for rating the experience after checkout. It gets the rating inspector when the
 * view is created and forwards star and comment edits to it. On finish it either sends the rating
 * and goes to the splash screen after the feedback toast, or, with no stars, goes straight there.
 * It can open the invoice with the order marked finished, and copies order totals into properties
 * for display.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public class RateYourExperienceViewModel : MenuViewModel
    {
        /// <summary>
        /// Null until OnViewCreate runs, so the other methods expect the view to exist already.
        /// </summary>
        public IRateModelInspector rateModelInspector { get; private set; }

        //for displaying cart info
        private double _price;
        private double _totalGrossPrice;
        private double _totalReductionPrice;

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            rateModelInspector = SmartResolver.GetInstance<IRateModelInspector>();
        }

        public void goToViewInvoice()
        {
            // Marking the order finished makes the invoice's back navigation go to the paid-order
            // flow instead of historical transactions.
            SmartResolver.GetInstance<IInvoiceNavigator>().orderFinished = true;
            SmartResolver.GetInstance<IRateExperienceNavigator>().showInvoice();
        }

        public void finishButtonClicked()
        {
            // Stars above zero mean the user rated; the rating is then sent, and the splash screen
            // is reached only through the toast after a successful send.
            if (rateModelInspector.stars > 0)
            {
                ExecuteShoppingExpereinceActionHandler(rateModelInspector.stars, rateModelInspector.comment, () => goToSplash());
            }
            else 
            {
                goToSplash();
                // Cleared after leaving here; on the send path the clear happens in the handler's
                // completion instead.
                rateModelInspector.clear();
            }
        }

        private void goToSplash()
        {
            SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
        }

        private void ExecuteShoppingExpereinceActionHandler(double numberOfStars, string commentText, Action callback)
        {
            IShoppingExperienceActionHandler actionHandler = SmartResolver.GetInstance<IShoppingExperienceActionHandler>();
            actionHandler.Initialize(
                    numberOfStars, 
                    commentText,
                    GetSmartOrder().id
                );

            // For any outcome but Success the completion does nothing: no toast, no splash, and
            // the rating is kept.
            ExecuteActionHandlerAsync(actionHandler, true, (outcome) =>
            {
                if(outcome == ActionHandlerOutcome.Success)
                {
                    SmartPopup.Instance.showFeedbackSentToast(callback);
                    if (rateModelInspector != null)
                    {
                        rateModelInspector.clear();
                    }
                }
            });
        }

        public void updateRating(double rating)
        {
            rateModelInspector.setStars(rating);
        }

        public void commentTextChanged(string comment) 
        {
            rateModelInspector.commentTextChanged(comment);
        }

        protected override void ReleaseOrderFinished()
        {
            // Clears the rating before the base handling, so a released order leaves no rating
            // behind.
            rateModelInspector.clear();
            base.ReleaseOrderFinished();
        }

        public void updateView()
        {
            // Acts only when the base check finds the app user active; values are copied on the
            // main thread and then all properties are raised at once.
            if (CheckAppUserIsActive("RateYourExperienceViewModel"))
            {
                InvokeOnMainThread(() =>
                {
                    SmartOrder smartOrder = GetSmartOrder();
                    _price = smartOrder.totalPrice;
                    _totalGrossPrice = smartOrder.totalGrossPrice;
                    _totalReductionPrice = smartOrder.totalDiscount;
                    _orderId = smartOrder.id.ToString();
                    _count = smartOrder.totalItems;
                    RaiseAllPropertiesChanged();
                });
            }
        }

        public string Price
        {
            // Rounded to two decimals and turned into text with the current culture, without
            // trailing zeros; e.g. 3.14159 shows as 3.14, and 2.5 stays 2.5.
            get { return Math.Round(_price, 2) + ""; }
            set {
                // Double.Parse throws on text that is not a number in the current culture.
                _price = Double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        public string TotalGrossPrice
        {
            get { return Math.Round(_totalGrossPrice, 2)+""; }
            set
            {
                _totalGrossPrice = Double.Parse(value);
                RaisePropertyChanged(() => TotalGrossPrice);
            }
        }

        public double TotalReductionPrice
        {
            // Unlike Price and TotalGrossPrice, this is exposed as the raw double, not rounded
            // text.
            get { return _totalReductionPrice; }
            set
            {
                _totalReductionPrice = value;
                RaisePropertyChanged(() => TotalReductionPrice);
            }
        }

        public override List<MenuComponent> getMenuComponents()
        {
            return checkoutComponets;
        }

    }
}
