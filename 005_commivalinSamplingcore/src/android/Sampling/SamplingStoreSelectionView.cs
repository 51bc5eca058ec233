/*
 * Shows a searchable list of stores and hands the store the user taps to the view model. The
 * activity builds a vertical RecyclerView backed by SamplingStoreSelectionAdapter. Each row's view
 * holder sends taps through an IClickListener to the adapter, which looks up the store at that
 * position and calls the activity's onCellClick. Typing in the search box replaces the adapter's
 * list with the view model's search result. A binding from ItemsChanged to refreshTable reloads
 * the full list from getStores, and every assignment to Stores redraws the list.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Views;
using com.mivalin.Sampling.core;
using Shared;
using Android.Content;
using Android.Support.V7.Widget.Helper;
using com.mivalin.android.core.sdk;
using Android.Runtime;
using MvvmCross.Binding.BindingContext;
using Android.Support.V4.Widget;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using MvvmCross;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace com.mivalin.android.Sampling
{
    using Android.Text;

    [Activity(Label = "SamplingStoreSelectionView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SamplingStoreSelectionView : MenuableActivity<SamplingStoreSelectionViewModel>
    {
        private SamplingStoreSelectionAdapter recyclerAdapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The search callback and the refreshTable setter both use recyclerAdapter, so
            // setupRecyclerView has to have assigned it before either one fires.
            setNavBar();
            this.setApproveImageColor();
            this.setupRecyclerView();
            this.setupSearchEditText();
            overrideFonts();
        }

        protected override void LoadView()
        {
            base.LoadView();
            // Each time the view model raises ItemsChanged, the binding writes to refreshTable,
            // and its setter reloads the full store list into the adapter.
            this.CreateBinding(this).For(v => v.refreshTable).To<SamplingStoreSelectionViewModel>(vm => vm.ItemsChanged).Apply();
        }

        private void setApproveImageColor()
        {
            var imageView = FindViewById<ImageView>(Resource.Id.storeIconImageView);
            int instructionImageColor = ContextCompat.GetColor(this, Resource.Color.storeInstructionImageColor);
            var imageColor = new Android.Graphics.Color(instructionImageColor);
            // SrcAtop tints only the icon's drawn pixels with the resource color and keeps the
            // icon's transparency.
            imageView.SetColorFilter(imageColor, PorterDuff.Mode.SrcAtop);
        }

        private void setupRecyclerView()
        {
            var recyclerView = FindViewById<RecyclerView>(Resource.Id.storesRecyclerView);
            // Vertical and not reversed, so stores are listed top to bottom in list order.
            recyclerView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));
            this.recyclerAdapter = new SamplingStoreSelectionAdapter(
                    onItemClick: this.onCellClick
                );
            recyclerView.SetAdapter(this.recyclerAdapter);
        }

        private void onCellClick(Shared.Store store)
        {
            ViewModel.storeSelected(store);
        }

        protected override bool CanShowAdminLogin()
        {
            return false;
        }

        private void setupSearchEditText() {
            OnEditTextChangeListener textChageListener = new OnEditTextChangeListener();
            // Every text change runs searchStore on the whole current text and replaces the
            // displayed list with the result, so clearing the box passes an empty string to the
            // search.
            textChageListener.afterTextChanged(editable => {
                List<Store> store = ViewModel.searchStore(editable.ToString());
                this.recyclerAdapter.Stores = store;
            });

            var searchEditText = FindViewById<EditText>(Resource.Id.searchEditText);
            searchEditText.AddTextChangedListener(textChageListener);
        }

        public override void OnBackPressed()
        {
            // The backPressed flag makes sure goBack is called at most once. A false result from
            // onInterceptBackNavigation cancels the back press completely.
            if (backPressed || !onInterceptBackNavigation())
            {
                return;
            }
            backPressed = true;
            ViewModel.goBack();
        }

        public bool refreshTable
        {
            // The getter always returns false and the setter ignores the assigned value. The
            // property exists only as a binding target that triggers a reload.
            get => false; set => recyclerAdapter.Stores = this.ViewModel.getStores();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_sampling_store_selection;
        }
    }

    public class SamplingStoreSelectionAdapter : RecyclerView.Adapter
    {
        private Action<Store> onItemClick;
        private IClickListener clickListener;
        private List<Store> _stores;
        public List<Store> Stores
        {
            get
            {
                return this._stores;
            }
            set
            {
                this._stores = value;
                // NotifyDataSetChanged redraws every row and does not diff the old list against
                // the new one.
                this.NotifyDataSetChanged();
            }
        }

        public SamplingStoreSelectionAdapter(Action<Store> onItemClick)
        {
            this.onItemClick = onItemClick;
            this.clickListener = new RecyclerClickListener(this.onRowSelected, null);
        }

        public override int ItemCount
        {
            get
            {
                // A null list counts as zero rows, so OnBindViewHolder never runs before Stores is
                // first assigned.
                return this._stores?.Count ?? 0;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as SamplingStoreSelectionViewHolder;
            // Position indexes the current Stores list directly, so rows always show the most
            // recently assigned list.
            viewHolder.storeNameTextView.Text = this.Stores[position].name;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_samping_store_selection, parent, false);
            var viewHolder = new SamplingStoreSelectionViewHolder(itemView, this.clickListener);
            return viewHolder;
        }

        private void onRowSelected(View v, int position)
        {
            // Position comes from the holder's AdapterPosition at click time, so the store looked
            // up belongs to the list currently shown.
            var store = this.Stores[position];
            this.onItemClick?.Invoke(store);
        }
    }

    public class SamplingStoreSelectionViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {

        private IClickListener clickListener;
        
        public TextView storeNameTextView { get; }

        public SamplingStoreSelectionViewHolder(View itemView, IClickListener clickListener)
            : base(itemView)
        {
            this.clickListener = clickListener;
            this.storeNameTextView = itemView.FindViewById<TextView>(Resource.Id.storeNameTextView);
            // The holder handles clicks on the whole row, not just on the name text.
            itemView.SetOnClickListener(this);

            FontsManager.Instance.overrideFont(this.storeNameTextView, false);
        }

        public void OnClick(View v)
        {
            // The null-conditional call means a holder created without a listener ignores clicks.
            this.clickListener?.onSafeClick(v, AdapterPosition);
        }
    }
}
