/*
 * Portrait screen for splitting the current order's items between two orders. OnCreate sets the
 * layout before any FindViewById, then fills the top bar with the total, wires the done button,
 * builds the list and sets the headers. When the rows can't fit on screen, scroll direction
 * changes from the list drive an animation that slides the description panel away or back. The
 * duringAnimation flag keeps a new animation from starting while one is running.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Java.Interop;
using com.mivalin.android.core.sdk;
using Shared;
using Android.Support.V7.Widget;
using System.Collections.Generic;

namespace com.mivalin.android.core {

    [Activity(Label = "SplitBillView",
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplitBillView: BaseView<SplitBillViewModel>, Animation.IAnimationListener {
        /// <summary>
        /// Set when an animation starts and cleared by OnAnimationEnd; onScrolled ignores calls
        /// while it is true.
        /// </summary>
        private bool duringAnimation = false;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.view_split_bill);

            setNavBar();
            topNavBarView.TotalVatIncludedPrice = ViewModel.GetSmartOrder().totalPrice;
            base.overrideFonts();

            var doneButton = FindViewById<SmartButton>(Resource.Id.doneButton);
            this.safeClickImposer.Impose(doneButton, DoneButtonClicked);

            setupRecyclerView();
            localizeTexts();
        }

        /// <summary>
        /// Back navigation goes through the view model instead of the default activity finish.
        /// </summary>
        public override void OnBackPressed() {
            this.ViewModel.ExecuteGoBack();
        }

        private void DoneButtonClicked() {
            this.ViewModel.ExecuteDone();
        }

        private void localizeTexts() {
            var mainOrderTextView = FindViewById<TextView>(Resource.Id.mainOrderTextView);
            var secondOrderTextView = FindViewById<TextView>(Resource.Id.secondOrderTextView);

            // The one localized header is formatted twice, filled with "1" and "2" for the two
            // order columns.
            var orderHeaderString = LanguageUtils.LocalizedString("splitBillOrderHeaderCellTitle");
            mainOrderTextView.Text = string.Format(orderHeaderString, "1");
            secondOrderTextView.Text = string.Format(orderHeaderString, "2");

            var viewsToOverride = new List<View>() {
                mainOrderTextView,
                secondOrderTextView
            };
            FontsManager.Instance.overrideFonts(viewsToOverride);
        }

        private void setupRecyclerView() {
            var recyclerView = FindViewById<RecyclerView>(Resource.Id.splitBillRecyclerView);

            var adapter = new SplitBillRecyclerAdapter(ViewModel);
            var linearLayoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);

            recyclerView.SetLayoutManager(linearLayoutManager);
            recyclerView.SetAdapter(adapter);

            // Each row counts as 65 dp, and 278 dp is set aside for everything above the list. The
            // scroll listener is added only when the rows are taller than the rest, so with 10
            // rows (650 dp) it is added only if the visible frame minus 278 dp is under 650 dp.
            var itemHeight = DpiToPixelConverter.Convert(65);
            var itemsHeight = ViewModel.GetSmartOrder().items.Count * itemHeight;
            var displayFrame = new Rect();
            Window.DecorView.GetWindowVisibleDisplayFrame(displayFrame);
            var displayHeight = displayFrame.Height();

            var titleHeight = DpiToPixelConverter.Convert(278);
            var availableHeight = displayHeight - titleHeight;

            if(itemsHeight > availableHeight)
                recyclerView.AddOnScrollListener(new SplitBillRecyclerScrollListener(onScrolled));

            recyclerView.AddItemDecoration(new MarginItemDecoration(24, 1));
            var itemDividerDecorator = new DividerItemDecoration(this, linearLayoutManager.Orientation);
            recyclerView.AddItemDecoration(itemDividerDecorator);
        }

        /// <summary>
        /// A downward scroll (false) collapses the description: the space view's bottom margin
        /// grows from 0 to the panel's height plus top margin, and the panel slides up by that
        /// much. An upward scroll reverses both. For example, with a height of 100 px the margin is
        /// 50 px halfway through.
        /// </summary>
        private void onScrolled(bool scrollUp) {
            if(duringAnimation)
                return;

            duringAnimation = true;

            var spaceView = FindViewById<View>(Resource.Id.spaceView);
            var descriptionView = FindViewById<RelativeLayout>(Resource.Id.descriptionView);

            var defaultParams = descriptionView.LayoutParameters as Android.Support.Constraints.ConstraintLayout.LayoutParams;

            var desciptionViewHeight = defaultParams.Height + defaultParams.TopMargin;

            Animation anim = new SmartAnimation((interpolatedTime, t) => {
                var spaceLayoutParams = spaceView.LayoutParameters as Android.Support.Constraints.ConstraintLayout.LayoutParams;

                if(scrollUp)
                    spaceLayoutParams.BottomMargin = (int) (desciptionViewHeight * (1.0f - interpolatedTime));
                else
                    spaceLayoutParams.BottomMargin = (int) (desciptionViewHeight * interpolatedTime);

                spaceView.LayoutParameters = spaceLayoutParams;
            });

            var duration = 250;
            anim.Duration = duration;
            // The activity listens so OnAnimationEnd can clear duringAnimation and let the next
            // direction change animate.
            anim.SetAnimationListener(this);

            spaceView.StartAnimation(anim);

            // This translation runs alongside the margin animation with the same 250 ms, so both
            // move together.
            var translateY = scrollUp ? 0 : -desciptionViewHeight;
            descriptionView.Animate().
                TranslationY(translateY).SetDuration(duration).Start();

        }

        public void OnAnimationEnd(Animation animation) {
            duringAnimation = false;
            // The listener is removed after the end, so this animation reports to the activity
            // only once.
            animation.SetAnimationListener(null);
        }

        public void OnAnimationRepeat(Animation animation) {
        }

        public void OnAnimationStart(Animation animation) {
            duringAnimation = true;
        }

        protected override void OnPause() {
            base.OnPause();
            // Forces a garbage collection every time the screen pauses.
            System.GC.Collect();
        }

        /// <summary>
        /// Animation that hands each frame's interpolated time (0 to 1) to a lambda, letting
        /// onScrolled change layout parameters frame by frame.
        /// </summary>
        class SmartAnimation: Animation {
            private Action<float, Transformation> animationAction;

            public SmartAnimation(Action<float, Transformation> animationAction) {
                this.animationAction = animationAction;
            }

            protected override void ApplyTransformation(float interpolatedTime, Transformation t) {
                animationAction.Invoke(interpolatedTime, t);
            }
        }
    }
}
