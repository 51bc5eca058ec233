/*
 * Activity for checkouts with several carts: it shows a formatted instruction telling the user
 * which cart to place and which button to press, and binds the view model's carts to a list source
 * it is given. Back presses pass through onInterceptBackNavigation and then the checkout
 * navigator, and teardown clears bindings.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using Shared;
using Android.Text;
using Android.Support.V7.Widget;
using Android.Support.V4.Content;

namespace com.mivalin.android.core
{
    [Activity(Label = "VerifyMultipleCartsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VerifyMultipleCartsView : MenuableActivity<VerifyMultipleCartsViewModel>, IMultipleCartListBinder
    {
        private TextView placeCartTextView;
        private SmartButton continueButton;
        private RecyclerView cartsRecycler;

        public string PlaceCartInstructionText
        {
            get => ViewModel.PlaceCartInstructionText;
            // The incoming value is a format string: {0} becomes the cart index wrapped in <b> and
            // {1} the continue text, e.g. "Place cart {0}, then tap {1}" with index "2" and
            // "Continue" gives "Place cart <b>2</b>, then tap Continue", rendered with 2 in bold.
            // The value is not stored, as the getter reads the view model; a null value or a
            // placeholder above {1} makes string.Format throw.
            set
            {
                string textToSet = value;
                string cartIndexText = ViewModel.getCartIndexText();
                string continueButtonText = ViewModel.ContinueText;

                textToSet = string.Format(textToSet, "<b>" + cartIndexText + "</b>", continueButtonText);

                placeCartTextView.TextFormatted = Html.FromHtml(textToSet);
            }
        }

        private void setupRecycler(IMultipleCartListBinder binder)
        {
            var recyclerViewLayoutManager = new GridLayoutManager(this, 1);

            var multipleCartsModelInspector = SmartResolver.GetInstance<IMultipleCartsModelInspector>();

            recyclerViewLayoutManager.SetSpanSizeLookup(new MultipleCartsSpanSizeLookup(multipleCartsModelInspector));
            recyclerViewLayoutManager.SpanCount = 2;
            cartsRecycler.SetLayoutManager(recyclerViewLayoutManager);


            var cartsRecyclerAdapter = new MultipleCartsValidationRecyclerAdapter();
            cartsRecycler.SetAdapter(cartsRecyclerAdapter);


            binder.BindCartsList(cartsRecyclerAdapter);
        }


        private void bindViews()
        {
            continueButton = FindViewById<SmartButton>(Resource.Id.continueButton);
            placeCartTextView = FindViewById<TextView>(Resource.Id.placeCartTextView);
            cartsRecycler = FindViewById<RecyclerView>(Resource.Id.cartsRecyclerView);
        }

        public override void OnBackPressed()
        {
            // Leaves the screen only when back was not already pressed and
            // onInterceptBackNavigation returns true; otherwise the press is ignored.
            if (backPressed || !onInterceptBackNavigation())
                return;

            backPressed = true;

            // The checkout navigator is resolved at press time, so its registered implementation
            // decides where back leads.
            SmartResolver.GetInstance<IBaseCheckoutNavigator>().NavigateBack();

            Finish();
        }


        protected override void OnPause()
        {
            base.OnPause();
            System.GC.Collect();
        }

        protected override void OnDestroy()
        {
            this.ClearAllBindings();

            base.OnDestroy();
        }

        /// <summary>
        /// Binds the source's Carts to the inspector's Carts on the view model, so the list follows
        /// the view model's carts.
        /// </summary>
        public void BindCartsList(IMultipleCartsListSource source)
        {
            this.CreateBinding(source)
                .For(s => s.Carts)
                .To<VerifyMultipleCartsViewModel>(vm => vm.multipleCartsModelInspector.Carts)
                .Apply();
        }

        public void bindDidScanCart(IMultipleCartListSize multipleCartsRecyclerView)
        {
        }


        /// <summary>
        /// Supplies this screen's layout resource id.
        /// </summary>
        protected override int getContentView()
        {
            return Resource.Layout.view_verify_multiple_carts;
        }
    }
}
