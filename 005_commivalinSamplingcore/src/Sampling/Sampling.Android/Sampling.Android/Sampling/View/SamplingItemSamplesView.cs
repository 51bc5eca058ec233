/*
 * Activity that lists the samples of the selected item and lets the user add, review and delete
 * them. OnCreate sets things up in this order: the add-sample panel in the bottom layout, the
 * header, the delete button, the summary bindings, the dots menu, and the sample list. The list's
 * MvvmCross bindings push the view model's samples, edit mode and outlier flag into the adapter.
 * Edit mode swaps the add-sample panel for the delete button, and checkbox taps count selections
 * in the view model and refresh the delete button. Menu rows go to the add-sample panel first and
 * then to the view model; back presses leave edit mode before leaving the screen.
 */
using Android;
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;
using Shared.MivaLin.Views;
using Shared.MivaLin.Views.Header;
using System;
using System.Collections.Generic;
using System.Linq;
using HeaderView = com.mivalin.android.core.sdk.HeaderView;
using Android.Support.Transitions;
using Android.Text;
using Android.Graphics;
using Android.Icu.Text;
using static Android.Icu.Text.DecimalFormat;
using Android.Views.InputMethods;
using Android.Net;
using Android.Bluetooth;
using Android.Hardware;
using Orientation = Android.Content.Res.Orientation;
using Android.Support.V4.View;
using Android.Support.V4.Content;
using Android.Support.V7.Widget.Helper;
using com.mivalin.Sampling.core;
using static com.mivalin.android.core.sdk.HeaderView;

namespace com.mivalin.android.Sampling
{
    [Activity(Label = "SamplingItemSamplesView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SamplingItemSamplesView : BaseView<SamplingItemSamplesViewModel>, HeaderControlDelegate, HeaderViewDelegate, IAddSampleViewDelegate
    {
        SamplingItemSamplesRecyclerAdapter samplingAdapter;
        private HeaderView headerView;


        ListView menuList;
        DotsMenuAdapter menuAdapter;
        FrameLayout darkView;
        SmartDescriptionedTextView weightTextView;
        SmartDescriptionedTextView stdTextView;
        SmartButton deleteButton;
        IAndroidAddSampleView addSampleView;
        ViewGroup bottomLayout;

        bool _isEditMode = false;
        /// <summary>
        /// Set through the binding to the inspector's isEditMode. The setter needs samplingAdapter,
        /// bottomLayout and deleteButton, and all three exist before that binding is created in
        /// setupRecyclerView. Leaving edit mode also calls recoverSamplesToDelete on the view
        /// model. Both directions refresh the back button text and the delete button.
        /// </summary>
        public bool isEditMode
        {
            get
            {
                return _isEditMode;
            }
            set
            {
                _isEditMode = value;
                samplingAdapter.isEditMode = value;
                if (value == true)
                {
                    bottomLayout.Visibility = ViewStates.Gone;
                    deleteButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    bottomLayout.Visibility = ViewStates.Visible;
                    deleteButton.Visibility = ViewStates.Gone;
                    ViewModel.recoverSamplesToDelete();
                }
                ViewModel.setBackButtonText();
                enableDeleteButton();
            }
        }

        /// <summary>
        /// Reads come from the view model, while a bound value is only forwarded to the adapter to
        /// recolour rows.
        /// </summary>
        public bool hasOutlier
        {
            get
            {
                return ViewModel.selectedModelInspector.hasOutliers;
            }
            set
            {
                samplingAdapter.hasOutlier = value;
            }
        }

        /// <summary>
        /// The bound value isn't stored here. The setter only repaints the delete button, which
        /// reads the count back through the getter from the view model.
        /// </summary>
        public int samplesForDeletion
        {
            get
            {
                return ViewModel.samplesForDeletion;
            }
            set
            {
                enableDeleteButton();
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_sampling_item_samples);

            // The add-sample view must be initialised before setMenu, which takes its menu
            // components and makes it the menu delegate.
            addSampleView = ViewModel.GetAddSampleView() as IAndroidAddSampleView;
            bottomLayout = FindViewById<ViewGroup>(Resource.Id.bottomLayout);
            addSampleView.Initialize(this, bottomLayout);
            addSampleView.viewDelegate = this;

            headerView = FindViewById<HeaderView>(Resource.Id.headerLayout);
            deleteButton = FindViewById<SmartButton>(Resource.Id.deleteButton);

            // deleteSamples is wired through safeClickImposer rather than through a plain click
            // listener.
            safeClickImposer.Impose(deleteButton, deleteSamples);

            headerView.controlDelegate = this;
            headerView.viewDelegate = this;

            var samplesTextView = FindViewById<SmartDescriptionedTextView>(Resource.Id.samplesTextView);
            weightTextView = FindViewById<SmartDescriptionedTextView>(Resource.Id.weightTextView);
            stdTextView = FindViewById<SmartDescriptionedTextView>(Resource.Id.stdTextView);
            // Both summary prefixes are built as the localized label, the localized kilogram unit
            // in parentheses, and a colon.
            var uom = LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Kilogram));
            weightTextView.Prefix = LanguageUtils.LocalizedString("samplingChosenItemAvg") + " (" + uom + "):";
            stdTextView.Prefix = LanguageUtils.LocalizedString("samplingChosenItemSTD") + " (" + uom + "):";
            
            // These bindings keep the count, average and standard deviation texts and the deletion
            // count in step with the view model's inspector.
            this.CreateBinding(samplesTextView).For(tv => tv.ValueText).To<SamplingItemSamplesViewModel>(vm => vm.selectedModelInspector.NumberOfSamples).Apply();
            this.CreateBinding(weightTextView).For(tv => tv.ValueText).To<SamplingItemSamplesViewModel>(vm => vm.selectedModelInspector.AverageWeightStr).Apply();
            this.CreateBinding(stdTextView).For(tv => tv.ValueText).To<SamplingItemSamplesViewModel>(vm => vm.selectedModelInspector.StdStr).Apply();
            this.CreateBinding(this).For(v => v.samplesForDeletion).To<SamplingItemSamplesViewModel>(vm => vm.samplesForDeletion).Apply();

            setMenu();
            setupRecyclerView();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Subscribing here and unsubscribing in OnPause keeps exactly one handler attached, so
            // a row click isn't handled twice after a resume.
            menuAdapter.RowClicked += dotsMenuRowClicked;
            addSampleView.OnAttachedToWindow();
        }

        protected override void OnPause()
        {
            base.OnPause();
            menuAdapter.RowClicked -= dotsMenuRowClicked;
            addSampleView.OnDetachedFromWindow();
        }

        public override void OnBackPressed()
        {
            // Once the callback handed to the view model has set backPressed, later presses return
            // at once.
            if (backPressed)
                return;

            ViewModel.onBackPressed(() => { backPressed = true; });
        }

        private void setMenu()
        {

            menuList = FindViewById<ListView>(Resource.Id.dotsMenuListView);

            // AddRange appends to the list object the view model exposes, so the menu shows the
            // view-model entries followed by those of the add-sample panel.
            var menuData = ViewModel.menuComponnents;
            menuData.AddRange(addSampleView.GetMenuComponents());
            menuAdapter = new SamplingDotsMenuAdapter(menuData, this);
            menuAdapter.menuDelegate = addSampleView;
            var layoutParameters = menuList.LayoutParameters as ViewGroup.MarginLayoutParams;
            // Only the edit-list label is measured to size the menu width, plus the reset-weight
            // label when that entry is present.
            List<string> textComponents = new List<string> { "dotsMenuEditList" };
            if (menuData.Contains(DotsMenuComponent.ResetWeight))
                textComponents.Add("samplingScaleResetWeight");
            int menuTextMaxSize = (int)SmartTextUtils.CalculateTextViewWidth(textComponents.ToArray(), Resources.GetDimensionPixelSize(Resource.Dimension.dotsMenuItemTextSize));
            int dotsMenuItemMargin = Resources.GetDimensionPixelSize(Resource.Dimension.dotsMenuItemMargin);
            int menuIconSize = Resources.GetDimensionPixelSize(Resource.Dimension.dotsMenuItemIconSize) + dotsMenuItemMargin;
            // The width is the widest measured text, plus the icon with one margin, two more
            // margins, and 20 dp in pixels. For example, 180 px of text, a 40 px icon and 12 px
            // margins give 180 + 52 + 24 plus the 20 dp.
            layoutParameters.Width = menuTextMaxSize + menuIconSize + (dotsMenuItemMargin * 2) + DpiToPixelConverter.Convert(20);
            menuList.LayoutParameters = layoutParameters;

            menuList.OnItemClickListener = menuAdapter;
            menuList.Adapter = menuAdapter;
            darkView = FindViewById<FrameLayout>(Resource.Id.adminOrderDarkView);
            // One fade targets both the menu and the dark overlay so they appear and disappear
            // together. Tapping the overlay closes the menu.
            fadeAnimationTransition = new Android.Support.Transitions.Fade();
            fadeAnimationTransition.SetDuration(animationDuration);
            fadeAnimationTransition.AddTarget(menuList);
            fadeAnimationTransition.AddTarget(darkView);

            var grayCoverListener = new OnClickListener(() =>
                {
                    OnHeaderMenuPressed(ViewStates.Gone);
                });
            darkView.SetOnClickListener(grayCoverListener);
        }

        private void dotsMenuRowClicked(object sender, DotsMenuComponent component)
        {
            // The menu is closed before the action runs. A component the add-sample view doesn't
            // claim (it returns false) goes to the view model.
            OnHeaderMenuPressed(ViewStates.Gone);
            if (!addSampleView.MenuComponentClicked(component))
            {
                ViewModel.MenuComponentClicked(component);
            }
        }

        const int animationDuration = 300;
        Android.Support.Transitions.Transition fadeAnimationTransition;

        void setupRecyclerView()
        {
            samplingAdapter = new SamplingItemSamplesRecyclerAdapter();

            // Checkbox taps come back here with the row's sample.
            samplingAdapter.checkboxSelected = adapterCheckboxSelected;

            var samplesRecyclerView = FindViewById<RecyclerView>(Resource.Id.samplesRecyclerView);
            samplesRecyclerView.SetAdapter(samplingAdapter);
            var layoutManager = new LinearLayoutManager(this);
            samplesRecyclerView.SetLayoutManager(layoutManager);
            DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(this, layoutManager.Orientation);
            samplesRecyclerView.AddItemDecoration(dividerItemDecoration);

            // Each list assigned through this binding triggers a full rebind in the adapter's
            // samples setter.
            this.CreateBinding(samplingAdapter).For(ad => ad.samples).To<SamplingItemSamplesViewModel>(vm => vm.selectedModelInspector.Samples).Apply();
            this.CreateBinding(this).For(ad => ad.isEditMode).To<SamplingItemSamplesViewModel>(vm => vm.selectedModelInspector.isEditMode).Apply();
            this.CreateBinding(this).For(ad => ad.hasOutlier).To<SamplingItemSamplesViewModel>(vm => vm.selectedModelInspector.hasOutliers).Apply();
        }

        void adapterCheckboxSelected(Sample sample)
        {
            // Toggles the sample's flag and moves the view-model count by one in the same
            // direction. For example, with two samples selected, unchecking one sets its flag
            // false and the count to 1. The button is refreshed directly because this path changes
            // the count from the view.
            sample.selectedForDeletion = !sample.selectedForDeletion;
            ViewModel.samplesForDeletion += sample.selectedForDeletion ? 1 : -1;
            enableDeleteButton();
        }

        private void deleteSamples()
        {
            ViewModel.DeleteSamples();
        }

        private void enableDeleteButton()
        {
            // Only the opacity follows the count: full with one or more selected samples, half at
            // zero. The background is set to the same colour each time.
            bool enable = samplesForDeletion > 0;

            var buttonBackgroundColor = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(this, Resource.Color.deleteItemButtonGradientEnd));
            var opacity = enable ? 1f : 0.5f;

            deleteButton.SetBackgroundColor(buttonBackgroundColor);
            deleteButton.Alpha = opacity;
        }

        public void AddSample(string sample, Action errorAddingSampleCallback)
        {
            // The error callback is handed to the view model unchanged, and the keyboard is closed
            // after the sample is passed on.
            ViewModel.AddSample(sample, errorAddingSampleCallback);
            CloseKeyboard();
        }

        public string ReformatWeight(string weight)
        {
            return ViewModel.reformatWeight(weight);
        }

        /// <summary>
        /// The components argument isn't used; the adapter is only told to redraw its data.
        /// </summary>
        public void MenuUpdated(List<DotsMenuComponent> components)
        {
            menuAdapter.NotifyDataSetChanged();
        }

        public void OnHeaderMenuPressed(ViewStates? state = null)
        {
            // The delayed transition begins before the visibility changes so that the changes
            // animate with the fade. A null state toggles: Visible becomes Gone and anything else
            // becomes Visible. A given state is applied as is, and the overlay always matches the
            // menu.
            TransitionManager.BeginDelayedTransition((ViewGroup)menuList.Parent, fadeAnimationTransition);
            var visibility = state ?? (menuList.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible);
            menuList.Visibility = visibility;
            darkView.Visibility = visibility;
            CloseKeyboard();
        }

        private void OnHeaderBackPressed()
        {
            // In edit mode the back action only clears the inspector's isEditMode. That change
            // reaches the isEditMode setter through its binding and restores the add-sample panel.
            if (isEditMode)
                ViewModel.selectedModelInspector.isEditMode = false;
            else
            {
                CloseKeyboard();
                OnBackPressed();
            }
        }

        public void OnHeaderTitlePressed()
        {
        }

        public void onTotalsHeaderAttached(IHeaderView totalsHeader)
        {
            // The totals header's title follows the selected item's description.
            this.CreateBinding(totalsHeader).For(v => v.TitleKey).To<SamplingItemSamplesViewModel>(vm => vm.selectedModelInspector.ItemDescription).Apply();
        }

        public bool ShouldShowSeparators()
        {
            return false;
        }

        public string GetMenuControlResource()
        {
            return "menuDots";
        }

        public GravityFlags GetTitleGravity()
        {
            return GravityFlags.Center;
        }

        public HeaderViewTitleType GetTitleType()
        {
            return HeaderViewTitleType.HeaderLabel;
        }

        public List<HeaderComponent> getHeaderComponents()
        {
            var components = new List<HeaderComponent>();
            // The only header component is a back button with a label. setBackButtonText binds its
            // text and OnHeaderBackPressed handles taps.
            components.Add(new HeaderComponent(HeaderComponentType.BackWithLabel, setBackButtonText, OnHeaderBackPressed));
            return components;
        }

        private void setBackButtonText(TextView textView)
        {
            // The label follows the view model's backButtonText, and the isEditMode setter calls
            // the view model's setBackButtonText on every mode change.
            this.CreateBinding(textView).For(t => t.Text).To<SamplingItemSamplesViewModel>(vm => vm.backButtonText).Apply();
        }
    }
}
