/*
 * Shows intervention results as horizontally paged cards in a RecyclerView and keeps them in sync
 * with AdminOrderInterventionsViewModel. The view model is created and started in the constructor,
 * so it already exists when OnCreate calls OnViewCreate. OnCreateView builds the adapter once,
 * wiring it to the view model's approve, remove and edit actions. Assigning interventionResults
 * pushes the list through GetInterventionResults into the adapter. OnDetach drops the adapter and
 * recycler, so the next OnCreateView builds them again.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Shared;
using Android.Util;
using Android.Graphics;
using Android.Support.V7.Widget;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
    public class AdminOrderInterventionsView : Fragment
    {
        public AdminOrderInterventionsViewModel viewModel;
        public RecyclerView recycler;
        InterventionsHorizontalAdapter adapter;
        private List<AbstractInterventionResult> _interventionResults;

        /// <summary>
        /// The setter always keeps the raw list, even before the adapter exists.
        /// setupHorizontalRecycler later passes that stored list through GetInterventionResults, so
        /// a value assigned before the view is created still shows up.
        /// </summary>
        public List<AbstractInterventionResult> interventionResults { 

            get
            {
                return this._interventionResults;
            }

            set
            {
                this._interventionResults = value;

                if (adapter == null)
                {
                    return;
                }

                adapter.SetupData(viewModel.GetInterventionResults(value));
                adapter.NotifyDataSetChanged();
        }

        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            viewModel.OnViewCreate();
        }

        public override void OnResume()
        {
            base.OnResume();

            // The null-conditional calls cover the periods before OnCreateView and after OnDetach,
            // when recycler is null.
            recycler?.GetAdapter()?.NotifyDataSetChanged();
        }

        public AdminOrderInterventionsView() : base()
        {
            viewModel = new AdminOrderInterventionsViewModel();
            viewModel.Start();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = inflater.Inflate(Resource.Layout.fragment_admin_order_interventions, container, false);
            setupHorizontalRecycler(container, rootView);

            return rootView;
        }

        private void setupHorizontalRecycler(ViewGroup container, View rootView)
        {
            LinearLayoutManager layoutManager = new LinearLayoutManager(container.Context, LinearLayoutManager.Horizontal, false);
            recycler = rootView.FindViewById<RecyclerView>(Resource.Id.adminOrderIntverventionsRV);

            // After OnDetach the adapter is null, so a recreated view gets a fresh adapter with
            // the current view model callbacks.
            if (adapter == null)
            {
                
                // The adapter's remove request is wrapped so that, once the view model finishes,
                // the caller's callback runs first. The list is then fetched again with null
                // rather than the stored list, and the adapter is refilled.
                Action<List<ScannedItem>, Action> removeAction = (items, callback) =>
                {
                    Action actionWithRefresh = () =>
                    {
                        callback();
                        this._interventionResults = viewModel.GetInterventionResults(null);
                        this.adapter.SetupData(_interventionResults);
                        this.adapter.NotifyDataSetChanged();
                    };
                    viewModel.remove(items, actionWithRefresh);
                };

                adapter = new InterventionsHorizontalAdapter(viewModel.ExecuteApproveIntervention, removeAction, viewModel.isInterventionEnabled(),viewModel.goToEditShoopingBags);
                adapter.SetupData(viewModel.GetInterventionResults(_interventionResults));
            }

            // PagerSnapHelper makes each fling settle on a single card.
            var snapHelper = new PagerSnapHelper();
            recycler.SetLayoutManager(layoutManager);
            recycler.SetAdapter(adapter);
            snapHelper.AttachToRecyclerView(recycler);

            var metrics = Android.Content.Res.Resources.System.DisplayMetrics;
            // Cards are treated as 90% of the screen width, and the rest is split between the two
            // sides. For example, 1080 px gives width 972 and padding 54.
            var width = (int)(metrics.WidthPixels * 0.9);
            var padding = (metrics.WidthPixels - width) / 2;

            Context context;
            // Devices below API level M use the application context for the divider, and newer
            // ones use the fragment's own Context.
            if (VersionCheck.IsVersionSdkBelow(BuildVersionCodes.M))
            {
                context = Android.App.Application.Context;
            }
            else
            {
                context = Context;
            }

            InterventionDivider interventionDivider = new InterventionDivider(context, LinearLayoutManager.Horizontal, padding);
            recycler.AddItemDecoration(interventionDivider);
        }

        public override void OnDetach()
        {
            base.OnDetach();
            adapter = null;
            recycler = null;
        }

        /// <summary>
        /// Runs the same refresh sequence as removeAction: the callback first, then a fresh fetch
        /// with null, then an adapter reload.
        /// </summary>
        private void removeItemsAndRefresh(List<ScannedItem> items, Action callback)
        {
            Action actionWithRefresh = () =>
            {
                callback();
                this._interventionResults = viewModel.GetInterventionResults(null);
                this.adapter.SetupData(_interventionResults);
                this.adapter.NotifyDataSetChanged();
            };
            viewModel.remove(items, actionWithRefresh);
        }

    }

    /// <summary>
    /// Adds outer padding only at the ends of the list, so the first and last cards can sit
    /// centred; the constructor replaces the default of 60.
    /// </summary>
    class InterventionDivider : DividerItemDecoration
    {
        private int padding = 60;
        public InterventionDivider(Context context, int orientation, int padding) : base(context, orientation)
        {
            this.padding = padding;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            int itemPosition = parent.GetChildAdapterPosition(view);

            // bool.Parse throws unless the localized value reads "true" or "false".
            bool isLtrLanguageDirection = bool.Parse(LanguageUtils.LocalizedString("isLtr"));

            // A lone item gets padding on both sides. Otherwise the first item gets it on its
            // leading side (left for LTR, right for RTL), the last item on its trailing side, and
            // middle items get none.
            if (parent.GetAdapter().ItemCount == 1)
            {
                outRect.Right = padding;
                outRect.Left = padding;
            }
            else if (itemPosition == 0)
            {
                outRect.Right = isLtrLanguageDirection ? 0 : padding;
                outRect.Left = isLtrLanguageDirection ? padding : 0;
            }
            else if (itemPosition == parent.GetAdapter().ItemCount - 1 )
            {
                outRect.Right = isLtrLanguageDirection ? padding : 0;
                outRect.Left = isLtrLanguageDirection ? 0 : padding;
            }
            else
            {
                outRect.Left = 0;
                outRect.Right = 0;
            }
        }
    }
}
