/*
 * A portrait-locked Android activity that shows a list of guessed items with pull-to-refresh and a
 * try-again button, and serves as its own header's view and control delegate. OnCreate applies
 * fonts, hooks the header delegates, routes the try-again tap to ViewModel.Retry, lets a swipe
 * call ViewModel.RefreshOrder, and finally builds the RecyclerView. Once the header reports an
 * attached totals header, three bindings feed it prices from the view model; OnDestroy clears
 * them. Back presses reach ViewModel.GoBack at most once, guarded by the shared backPressed flag.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Shared;
using Android.Support.V7.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Android.Support.V4.Widget;
using System;
using Android.Util;
using Android.Views;

namespace com.mivalin.android.core
{
    [Activity(Label = "EwpsAndGuessView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EwpsAndGuessView : MenuableActivity<EwpsAndGuessViewModel>, HeaderViewDelegate, HeaderControlDelegate
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            overrideFonts(false);
            setHeader();
            TextView tryAgainButton = FindViewById<TextView > ( Resource.Id.tryAgainButton );
            // Taps are routed through the activity's safeClickImposer rather than a plain Click
            // handler, so they end in ViewModel.Retry.
            this.safeClickImposer.Impose ( tryAgainButton, this.ViewModel.Retry );

            TextView titleTextView = FindViewById<TextView > ( Resource.Id.titleTextView );
            // The title view gets a second overrideFonts call with true, separate from the call
            // that passes false.
            overrideFonts(true, titleTextView);

            SwipeRefreshLayout refreshLayout = FindViewById<SwipeRefreshLayout > ( Resource.Id.refreshLayout );

            // RefreshOrder receives a completion callback, so the spinner stays visible until the
            // view model invokes it; if it never calls back, the spinner keeps spinning.
            PullToRefreshListener listener = new PullToRefreshListener ( () =>
            {
                this.ViewModel.RefreshOrder ( () =>
                {
                    // refreshLayout is captured by the closure, so the callback acts on the same
                    // layout the listener was attached to.
                    refreshLayout.Refreshing = false;
                } );
            } );
            refreshLayout.SetOnRefreshListener ( listener );

            this.setupRecyclerView ();
        }

        private void setHeader()
        {
            HeaderView header = FindViewById<HeaderView > ( Resource.Id.ewpsAndGuessHeader );
            header.viewDelegate = this;
            header.controlDelegate = this;
        }

        public override void OnBackPressed()
        {
            // A press is ignored if one was already handled or if onInterceptBackNavigation
            // returns false; base.OnBackPressed is never called, so leaving the screen depends on
            // ViewModel.GoBack.
            if (backPressed || !onInterceptBackNavigation())
            {
                return;
            }
            // The flag is set before GoBack and never reset here, so repeated presses during
            // navigation are dropped.
            backPressed = true;
            ViewModel.GoBack();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Forces a full managed garbage collection every time the activity is paused.
            GC.Collect();
        }

        protected override void OnDestroy()
        {
            // Bindings made in onTotalsHeaderAttached are cleared before the base teardown runs.
            this.ClearAllBindings();
            base.OnDestroy();
        }

        private void setupRecyclerView()
        {
            RecyclerView recyclerView = FindViewById<RecyclerView > ( Resource.Id.guessedItemsRecyclerView );
            GuessedItemsRecyclerAdapter adapter = new GuessedItemsRecyclerAdapter ( this );
            // LinearLayoutManager with only a context lays the items out in a vertical list.
            recyclerView.SetLayoutManager ( new LinearLayoutManager ( this ) );
            recyclerView.SetAdapter ( adapter );
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_ewps_and_guess;
        }

        public bool ShouldShowSeparators()
        {
            return false;
        }

        public Shared.MivaLin.Views.Header.HeaderViewTitleType GetTitleType()
        {
            // The title type is looked up from the resolved IEwpsViewTotalsFlag on every call
            // rather than stored.
            return SmartResolver.GetInstance<Shared.MivaLin.Views.IEwpsViewTotalsFlag>().getTitleType();
        }
        public string GetMenuControlResource()
        {
            // The drawable's integer resource id is returned as its decimal string form.
            return Resource.Drawable.main_menu.ToString ();
        }

        public GravityFlags GetTitleGravity()
        {
            // Center already covers horizontal centering, so this combination centers the title
            // both ways.
            return GravityFlags.CenterHorizontal | GravityFlags.Center;
        }

        public System.Collections.Generic.List<HeaderComponent> getHeaderComponents()
        {
            // Null means the header gets no extra components from this screen.
            return null;
        }

        /// <summary>
        /// The header's VAT-included total follows Price, its VAT-excluded total follows
        /// TotalGrossPrice, and its discount follows TotalReductionPrice; each Apply makes its
        /// binding active.
        /// </summary>
        public void onTotalsHeaderAttached(IHeaderView totalsHeader)
        {
            this.CreateBinding ( totalsHeader )
                .For ( header => header.TotalVatIncludedPrice )
                .To<EwpsAndGuessViewModel > ( vm => vm.Price )
                .Apply ();

            this.CreateBinding ( totalsHeader )
                .For ( header => header.TotalVatExcludedPrice )
                .To<EwpsAndGuessViewModel > ( vm => vm.TotalGrossPrice )
                .Apply ();

            this.CreateBinding ( totalsHeader )
                .For ( header => header.TotalDiscount )
                .To<EwpsAndGuessViewModel > ( vm => vm.TotalReductionPrice )
                .Apply ();
        }
        
        public void OnHeaderMenuPressed(ViewStates? state = null)
        {
            // The menu opens whatever state value is passed.
            this.openMenu ();
        }
        
        /// <summary>
        /// Title taps are deliberately ignored.
        /// </summary>
        public void OnHeaderTitlePressed() {}
    }
}
