/*
 * Drives the screen that verifies an order's carts one at a time. Each refresh rebuilds one row
 * per cart, marking rows below CartsValidated as done. It then pushes the rows, button text,
 * localized placement instruction and prices to the view on the main thread. The VerifyCart
 * command asks the base to verify the next cart, and when the base reports the order not yet
 * validated, the view refreshes. multipleCartsModelInspector is resolved in OnViewCreate, so
 * updateView depends on that having run first.
 */
using MvvmCross.Commands;
using Shared.MivaLin.Model;
using System;
using System.Collections.Generic;

namespace Shared
{
    public class VerifyMultipleCartsViewModel : BaseVerifyCartViewModel
    {

        private String _placeCartInstructionText;
        private string _continueText;
        private double _price;
        protected double _totalGrossPrice;

        public IMultipleCartsModelInspector multipleCartsModelInspector { get; private set; }

        public string PlaceCartInstructionText
        {
            get { return _placeCartInstructionText; }
            set
            {
                _placeCartInstructionText = value;
                RaisePropertyChanged(() => PlaceCartInstructionText);
            }
        }

        public string ContinueText
        {
            get
            {
                return _continueText;
            }
            set
            {
                _continueText = value;
                RaisePropertyChanged(() => ContinueText);
            }
        }

        public double Price
        {
            get { return Math.Round(_price, 2); }
            set
            {
                _price = value;
                RaisePropertyChanged(() => Price);
            }
        }
        public double TotalGrossPrice
        {
            get { return Math.Round(_totalGrossPrice, 2); }
            set
            {
                _totalGrossPrice = value;
                RaisePropertyChanged(() => TotalGrossPrice);
            }
        }
        public override void OnViewCreate()
        {
            base.OnViewCreate();

            multipleCartsModelInspector = SmartResolver.GetInstance<IMultipleCartsModelInspector>();
        }

        public override void OnViewStart()
        {
            base.OnViewStart();
            updateView();
        }

        private void updateView()
        {

            // Rows are built before the switch to the main thread; only the property assignments
            // run inside it.
            List<MultipleCartsRow> cartRows = reloadCarts();

            InvokeOnMainThread(() =>
            {
                multipleCartsModelInspector.IsFullRow = true;
                multipleCartsModelInspector.Carts = cartRows;
                // Shows "done" when CartsValidated reaches the last row index. With three carts, 2
                // gives done and anything lower gives continue. OrderValidateModelInspector keeps
                // CartsValidated below the cart count, so count - 1 is its highest value.
                bool validationFinished = orderValidateModelInspector.CartsValidated == multipleCartsModelInspector.Carts.Count - 1;
                ContinueText = LanguageUtils.LocalizedString(validationFinished ? "done" : "multipleCartsContinue");
                PlaceCartInstructionText = getPlaceCartInstructionText();
                Price = GetSmartOrder().totalPrice;
                TotalGrossPrice = GetSmartOrder().totalGrossPrice;
            }, true);
        }

        private string getPlaceCartInstructionText()
        {
            string key = "verify_multiple_view_code";
            return SmartResolver.GetInstance<ICartTypesConfiguration>().GetScanInstructionText(GetSmartOrder(), key);
        }

        public string getCartIndexText()
        {
            string[] strIndex = { "first", "second", "third", "fourth", "fifth", "sixth" };

            // Maps CartsValidated to an ordinal key, for example 0 to first and 5 to sixth. Only
            // six keys exist, so values 0 to 5 are covered.
            return LanguageUtils.LocalizedString(strIndex[orderValidateModelInspector.CartsValidated]);
        }


        private List<MultipleCartsRow> reloadCarts()
        {

            List<MultipleCartsRow> cartRows = new List<MultipleCartsRow>();

            ICartTypesConfiguration cartTypesConfiguration = SmartResolver.GetInstance<ICartTypesConfiguration>();
            SmartOrder order = GetSmartOrder();
            // Icon key built from the first cart-type key, such as ic_cart or ic_basket, and
            // shared by every row.
            string key = "ic_" + cartTypesConfiguration.getScanInstructionResourceCartType(order)[0];

            for (int i = 0; i < order.carts.Count; ++i)
            {
                // Example: CartsValidated 2 with four carts marks rows 0 and 1 done and leaves
                // rows 2 and 3 pending.
                bool validationDone = (i < orderValidateModelInspector.CartsValidated);
                cartRows.Add(new MultipleCartsRow(key, validationDone, validationDone, true, false, ""));
            }

            return cartRows;
        }

        public IMvxCommand VerifyCart
        {
            // A new command is created on each read.
            get { return new MvxCommand(verifyCart); }
        }

        private void verifyCart()
        {

            HUD.Instance.Show("");
            // Shows the HUD, then asks the base to verify cart number CartsValidated + 1.
            GoVerifyCart(true, orderValidateModelInspector.CartsValidated + 1);
        }

        /// <summary>
        /// Called by the base when the order is not fully validated; it refreshes rows and texts
        /// instead of navigating.
        /// </summary>
        public override void orderNotYetValidated(int cartNumber)
        {
            updateView();
        }

    }
}
