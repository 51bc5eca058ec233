/*
 * Activity where the user picks a validation override reason for an order. OnCreate finds the
 * views, sets fonts and makes itself the header's delegates. LoadView shows the order id, creates
 * the reasons adapter and recycler, then binds the reasons list and the selection flag from the
 * view model's inspector. Row taps, cancel and next all go to the view model.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using com.mivalin.android.core.sdk;
using Shared;
using System.Collections.Generic;

namespace com.mivalin.android.core
{
    [Activity(Label = "ValidationOverrideReasonsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ValidationOverrideReasonsView : BaseView<ValidationOverrideReasonsViewModel>, HeaderControlDelegate, HeaderViewDelegate
    {
        private TextView orderIdTextView;
        private TextView secondaryTitleTextView;
        private SmartButton cancelBtn;
        private SmartButton nextBtn;
        private ValidationOverrideReasonsRecycler overrideReasonsRecycler;
        private ValidationOverrideReasonsRecyclerViewAdapter reasonsListAdapter;
        private HeaderView topHeader;

        private bool _userSelectedReason = false;
        /// <summary>
        /// The setter copies the flag into the adapter and recolours the next button. It needs both
        /// reasonsListAdapter and nextBtn to be set, which is why binding happens only after
        /// LoadView creates the adapter.
        /// </summary>
        public bool userSelectedReason
        {
            get
            {
                return _userSelectedReason;
            }
            set
            {
                _userSelectedReason = value;
                reasonsListAdapter.userSelectedReason = value;

                if (value)
                {
                    nextBtn.SetBackgroundResource(Resource.Drawable.validation_override_clickable_next_btn);
                }
                else
                {
                    nextBtn.SetBackgroundResource(Resource.Drawable.validation_override_grey_next_btn);
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The layout must be set before the FindViewById calls below, or they find nothing.
            this.SetContentView(Resource.Layout.validation_override_reasons_view);

            orderIdTextView = FindViewById<TextView>(Resource.Id.overrideOrderIdTextView);
            secondaryTitleTextView = FindViewById<SmartScalableTextView>(Resource.Id.ValidationOverrideReasonsTextView);
            cancelBtn = FindViewById<SmartButton>(Resource.Id.overrideCancelBtn);
            nextBtn = FindViewById<SmartButton>(Resource.Id.overrideNextBtn);
            topHeader = FindViewById<HeaderView>(Resource.Id.topHeader);

            var fontsManager = FontsManager.Instance;
            fontsManager.overrideFonts(new List<Android.Views.View> { nextBtn, cancelBtn }, true);

            // The header queries this activity for its configuration, which comes from the methods
            // in the Header View region.
            topHeader.controlDelegate = this;
            topHeader.viewDelegate = this;
        }

        protected override void LoadView()
        {
            base.LoadView();

            orderIdTextView.Text = ViewModel.OrderId;

            // Row taps pass their position to onRowClicked.
            IClickListener rowClickListener = new RecyclerClickListener(onRowClicked);
            reasonsListAdapter = new ValidationOverrideReasonsRecyclerViewAdapter(rowClickListener);
            overrideReasonsRecycler = FindViewById<ValidationOverrideReasonsRecycler>(Resource.Id.reasonsRecyclerView);
            overrideReasonsRecycler.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));
            overrideReasonsRecycler.SetAdapter(reasonsListAdapter);

            // Bindings are created after the adapter is assigned because both the adapter binding
            // and the userSelectedReason setter use that field.
            bindViews();
            setButtons();
        }

        public override void OnBackPressed()
        {
            // Unlike KnownItemsView, there is no once-only guard, so every back press calls
            // GoBack.
            ViewModel.GoBack();
        }

        private void bindViews()
        {
            this.CreateBinding(reasonsListAdapter).For(adapter => adapter.reasons).To<ValidationOverrideReasonsViewModel>(vm => vm.reasonsModelInspector.Reasons).Apply();
            this.CreateBinding(this).For(v => v.userSelectedReason).To<ValidationOverrideReasonsViewModel>(vm => vm.reasonsModelInspector.UserSelectedReason).Apply();
        }

        private void setButtons()
        {
            safeClickImposer.Impose(cancelBtn, CancelButtonClicked);
            safeClickImposer.Impose(nextBtn, NextButtonClicked);
        }

        private void CancelButtonClicked()
        {
            // Cancel shares the back-press path, so both behave the same.
            OnBackPressed();
        }

        private void NextButtonClicked()
        {
            ViewModel.GoNext();
        }

        /// <summary>
        /// Only the position is forwarded, and the tapped view is ignored.
        /// </summary>
        private void onRowClicked(View v, int position)
        {
            ViewModel.OnRowClicked(position);
        }
        #region Header View methods

        public void OnHeaderMenuPressed(ViewStates? state = null) { }
        public void OnHeaderTitlePressed() { }
        /// <summary>
        /// The header is configured with fixed values: a basic back button, centred regular title,
        /// no separators, and null for the menu resource and component list.
        /// </summary>
        public HeaderViewType GetBackButtonViewType()
        {
            return HeaderViewType.BasicNavBack;
        }

        public string GetMenuControlResource()
        {
            return null;
        }
        public GravityFlags GetTitleGravity()
        {
            return GravityFlags.Center;
        }

        public bool ShouldShowSeparators()
        {
            return false;
        }


        public Shared.MivaLin.Views.Header.HeaderViewTitleType GetTitleType()
        {
            return Shared.MivaLin.Views.Header.HeaderViewTitleType.Regular;
        }

        public List<HeaderComponent> getHeaderComponents()
        {
            return null;
        }

        public void onTotalsHeaderAttached(IHeaderView totalsHeader)
        {
            // The title is given as a localization key rather than display text.
            totalsHeader.TitleKey = "validationOverrideReasonsTitle";
        }
        #endregion
    }
}
