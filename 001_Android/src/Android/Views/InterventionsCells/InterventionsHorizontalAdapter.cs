/*
 * Shows a horizontal list of intervention cards, one per AbstractInterventionResult, and lets the
 * operator resolve each one from its card. OnBindViewHolder picks a setup method by the result's
 * runtime type. Each setup fills the title and text from localized keys built from the result's
 * message, chooses a single Done/OK button or a Yes/No pair, and fills an inner list with scanned
 * items or shopping bags. Approvals and item removals go to the owner's callbacks together with a
 * completion action. Only when the owner runs that action does the card show its done overlay and
 * the adapter scroll on to the next unapproved card.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Model;


using Object = Java.Lang.Object;

namespace com.mivalin.android.core
{
    
    public class InterventionsHorizontalAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Starts empty, so ItemCount is 0 until SetupData supplies a list.
        /// </summary>
        private List<AbstractInterventionResult> items = new List<AbstractInterventionResult>();
        /// <summary>
        /// Weak so the adapter does not keep the RecyclerView alive; it is set in
        /// OnAttachedToRecyclerView, and goToNextCell does nothing while it is unset or its target
        /// is gone.
        /// </summary>
        private WeakReference<RecyclerView> weakRecyclerView;
        /// <summary>
        /// Receives the intervention and a completion action; a card switches to its done state
        /// only when the owner invokes that completion.
        /// </summary>
        private Action<AbstractInterventionResult, Action> interventionConfirm;
        private Action<List<ScannedItem>, Action> removeItemsAction;
        /// <summary>
        /// When false, every card gets the grayed-out overlay and its buttons receive null click
        /// listeners, so nothing can be approved.
        /// </summary>
        private bool isInterventionEnabled;
        private Action goToShoppingBags;

        public InterventionsHorizontalAdapter(Action<AbstractInterventionResult, Action> interventionConfirm, Action<List<ScannedItem>, Action> removeItemsAction, bool isInterventionEnabled, Action goToShoppingBags)
        {
            this.interventionConfirm = interventionConfirm;
            this.removeItemsAction = removeItemsAction;
            this.isInterventionEnabled = isInterventionEnabled;
            this.goToShoppingBags = goToShoppingBags;
        }

        /// <summary>
        /// Only swaps the list reference, without copying it and without raising any change
        /// notification, so cards that are already bound keep their content until the adapter is
        /// notified.
        /// </summary>
        public void SetupData(List<AbstractInterventionResult> items)
        {
            this.items = items;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context)
                                         .Inflate(Resource.Layout.adminOrderInterventionRVCell, parent, false);
            // isSingle is taken from the count at creation time: with exactly one item, the card
            // keeps its layout width instead of being resized to 90% of the screen. Holders
            // created earlier keep their sizing if the count changes later.
            return new InterventionRVViewHolder(itemView, interventionConfirm, removeItemsAction, isInterventionEnabled, items.Count == 1);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var castedHolder = holder as InterventionRVViewHolder;
            InterventionItemAdapter innerAdapter = null;
            // Captures the bound position, so a later approval scrolls relative to the card that
            // was approved.
            Action moveToNextCell = () => goToNextCell(position);

            var currentItem = items[position];

            // Branches are tested in order and the first match wins. A type that matches none of
            // them gets no header setup, only the scanned-items list below.
            if (currentItem is RiskyItemApprovalInterventionResult || currentItem is ScanningErrorsInterventionResult)
            {
                castedHolder.setupRiskyItemIntervention(currentItem, moveToNextCell);
            }
            else if (currentItem is PackageInterventionResult)
            {
                castedHolder.setupPackageIntervention(currentItem, moveToNextCell);
            }
            else if (currentItem is AgeRestrictionApprovalInterventionResult || currentItem is OperatorApprovalInterventionResult)
            {
                castedHolder.setupAgeRestrictedIntervention(currentItem, moveToNextCell);
            }
            else if (currentItem is SecurityTagRemovalInterventionResult)
            {
                castedHolder.setupTaggedIntervention(currentItem, moveToNextCell);
            }
            else if (currentItem is CustomerNotFoundInterventionResult)
            {
                castedHolder.setupCustomerNotFoundIntervention(currentItem, moveToNextCell);
            }
            else if (currentItem is ItemNotFoundInterventionResult || currentItem is ItemUnknownErrorInterventionResult)
            {
                castedHolder.setupItemIntervention(currentItem, moveToNextCell);
            }
            else if (currentItem is ProblematicItemsInterventionResult || currentItem is MarkdownItemInterventionResult)
            {
                castedHolder.setupProblemItemIntervention(currentItem, moveToNextCell);
            }
            else if (currentItem is NotificationInterventionResult)
            {
                // Both routes end in setupSingleButtonIntervention with the same arguments: an OK
                // button, a visible list, and no item removal.
                if (currentItem.message == "itemWeightMissing")
                {
                    castedHolder.setupWeightItemIntervention(currentItem, moveToNextCell);
                }
                else
                {
                    castedHolder.setupProblemItemIntervention(currentItem, moveToNextCell);
                }
            }
            else if (currentItem is ItemExpiredInterventionResult)
            {
                castedHolder.setupItemExpiredIntervention(currentItem, moveToNextCell);
            }
            else if (currentItem is TrackedShopperInterventionResult)
            {
                castedHolder.setupTrackedIntervention(currentItem, moveToNextCell);
            }
            else if (currentItem is ShoppingBagInterventionResult sbIntervention)
            {
                castedHolder.setupShoppingBagIntervention(currentItem, goToShoppingBags, moveToNextCell);
                // Shopping-bag cards list the scanned bags rather than the scanned items; because
                // innerAdapter is now non-null, the fallback below is skipped.
                innerAdapter = new InterventionItemAdapter(sbIntervention.scannedShoppingBags);
            }

            if (innerAdapter == null) 
            {
                innerAdapter = new InterventionItemAdapter(currentItem.scannedItems);
            }

            // setRecyclerAdapter also keeps the adapter's list, which is the list later passed to
            // removeItemsAction.
            castedHolder.setRecyclerAdapter(innerAdapter);
        }

        public override int ItemCount { get { return items.Count; } }

        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
            base.OnAttachedToRecyclerView(recyclerView);
            weakRecyclerView = new WeakReference<RecyclerView>(recyclerView);
        }

        // move to next cell
        private void goToNextCell(int currentPosition) {
            // Example: with 4 items, approving position 2 looks at position 3; if that item is
            // already approved, there is no scroll. Approving position 3 gives 4, which is not
            // below ItemCount, so it returns.
            int nextPosition = currentPosition + 1;

            if (weakRecyclerView == null || nextPosition >= ItemCount) {
                return;
            }

            AbstractInterventionResult nextItem = items[nextPosition];
            if (nextItem.approved) {
                return;
            }

            weakRecyclerView.TryGetTarget(out RecyclerView recyclerView);
            if (recyclerView == null) {
                return;
            }

            // Waits one second, then switches to the UI thread, because the continuation runs off
            // it. The recycler's Context must be an Activity for the cast to succeed.
            Task.Delay(TimeSpan.FromSeconds(1)).ContinueWith(t =>
            {
                if (t.IsCanceled)
                {
                    return;
                }
                ((Android.App.Activity)recyclerView.Context).RunOnUiThread(() => 
                {
                    recyclerView.SmoothScrollToPosition(nextPosition);
                });


            });
        }

        /// <summary>
        /// Holds one card. Its views are found once, and every setup method first resets the
        /// overlay and buttons, because a recycled holder still carries the state of the previous
        /// binding.
        /// </summary>
        private class InterventionRVViewHolder : RecyclerView.ViewHolder
        {
            private Action<AbstractInterventionResult, Action> interventionConfirm;
            private Action<List<ScannedItem>, Action> removeItemsAction;
            private bool isInterventionEnabled;

            private RecyclerView recycler;
            private RelativeLayout backView;
            /// <summary>
            /// The inner list shown on this card; it is assigned in setRecyclerAdapter and handed
            /// to removeItemsAction.
            /// </summary>
            private List<ScannedItem> items;
            private View overlay;

            private TextView topCellTitle;
            private TextView topCellText;

            private SmartButton topDoneButton;

            private LinearLayout ageButtonLayout;
            private SmartButton topYesButton;
            private SmartButton topNoButton;

            public InterventionRVViewHolder(View itemView, Action<AbstractInterventionResult, Action>interventionConfirm, Action<List<ScannedItem>, Action> removeItemsAction, bool isInterventionEnabled, bool isSingle = false) : base(itemView)
            {
                this.interventionConfirm = interventionConfirm;
                this.removeItemsAction = removeItemsAction;
                this.isInterventionEnabled = isInterventionEnabled;

                backView = itemView.FindViewById<RelativeLayout>(Resource.Id.adminInterventionBackground);
                recycler = itemView.FindViewById<RecyclerView>(Resource.Id.adminInterventionItemsRV);
                recycler.SetLayoutManager(new LinearLayoutManager(itemView.Context));

                topCellTitle = itemView.FindViewById<TextView>(Resource.Id.interventionTopTitle);
                topCellText = itemView.FindViewById<TextView>(Resource.Id.interventionTopText);

                ageButtonLayout = itemView.FindViewById<LinearLayout>(Resource.Id.intervention_age_buttons); 
                topDoneButton = itemView.FindViewById<SmartButton>(Resource.Id.interventionTopButton);
                topYesButton = itemView.FindViewById<SmartButton>(Resource.Id.intervention_age_yesBT);
                topNoButton = itemView.FindViewById<SmartButton>(Resource.Id.intervention_age_noBT);
                overlay = itemView.FindViewById<View>(Resource.Id.intervention_overlay);
                
                // A disabled adapter grays the card out at creation; resetOverlay repeats this on
                // every bind.
                if (!isInterventionEnabled)
                {
                    setupGrayedOutOverlay();
                }

                // A lone card returns before setupRecyclerParams, so it keeps the width from the
                // layout.
                if (isSingle)
                {
                    return;
                }

                setupRecyclerParams(itemView);
            }

            private void setupRecyclerParams(View v)
            {
                var displaymetrics = Resources.System.DisplayMetrics;
                // Uses the full device screen width, not the parent's width: a 1080-pixel screen
                // gives (int)(1080 * 0.9) = 972 pixels.
                var width = (int) (displaymetrics.WidthPixels * 0.9);

                backView.LayoutParameters = new RelativeLayout.LayoutParams(width, ViewGroup.LayoutParams.MatchParent);
            }

            public void setRecyclerAdapter(InterventionItemAdapter adapter)
            {
                recycler.SetAdapter(adapter);
                items = adapter.items;
            }

            // --------- Interventions Setups

            public void setupAgeRestrictedIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                // The age comes from the typed age field for age restrictions, or from arguments
                // for operator approvals, with every ".0" removed, so "18.0" becomes "18". A
                // result of "0" falls back to arguments.
                string age = intervention is AgeRestrictionApprovalInterventionResult
                    ? (intervention as AgeRestrictionApprovalInterventionResult).age.ToString().Replace(".0", "") : intervention.arguments.Replace(".0", "");

                if (age == "0") {
                    age = intervention.arguments.Replace(".0", "");
                }

                // The localized title template has "{0}" replaced by the age, and every ';' is
                // stripped.
                string title = LanguageUtils.LocalizedString($"{intervention.message}_Title").Replace("{0}", age).Replace(";", "");

                ageButtonLayout.Visibility = ViewStates.Visible;
                topDoneButton.Visibility = ViewStates.Invisible;

                topYesButton.Key = "yes";
                topYesButton.ShouldSwitchToUpperCase = true;

                topNoButton.Key = "no";
                topNoButton.ShouldSwitchToUpperCase = true;

                topCellTitle.Text = title;
                topCellText.Text = LanguageUtils.LocalizedString($"{intervention.message}_Text");

                // The item list stays hidden unless No is pressed, which reveals it with a fade.
                recycler.Visibility = ViewStates.Gone;

                resetOverlay();

                // An already approved card shows the done overlay with Yes/No disabled, and no new
                // listeners are wired.
                if (intervention.approved) {
                    operatorApprovalInterventionApprovedCallback();
                    return;
                }

                setAgeRestrictionButtonsOnclick(intervention, interventionApproved);
            }

            public void setupTaggedIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved);
            }

            public void setupCustomerNotFoundIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved, false);
            }

            public void setupItemIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved, true, true);
            }

            public void setupProblemItemIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved, true, false, true);
            }

            public void setupWeightItemIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved, true, false, true);
            }

            public void setupItemExpiredIntervention(AbstractInterventionResult intervention, Action interventionApproved)
             {
                setupSingleButtonIntervention(intervention, interventionApproved, true, true);
             }

             public void setupPackageIntervention(AbstractInterventionResult intervention, Action interventionApproved)
             {
                setupSingleButtonIntervention(intervention, interventionApproved);
             }

            public void setupTrackedIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved, false);
                // Replaces the label set by setupSingleButtonIntervention; unlike that label, this
                // one is not upper-cased.
                topDoneButton.Text = LanguageUtils.LocalizedString("approve");
            }

            public void setupRiskyItemIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved);
            }

            /// <summary>
            /// Yes approves through interventionConfirm; No runs editAction. The No listener is
            /// attached even when interventions are disabled, but the grayed overlay lies over the
            /// card.
            /// </summary>
            public void setupShoppingBagIntervention(AbstractInterventionResult intervention, Action editAction, Action interventionApproved) {
                ageButtonLayout.Visibility = ViewStates.Visible;
                topDoneButton.Visibility = ViewStates.Invisible;

                topYesButton.Text = LanguageUtils.LocalizedString($"{intervention.message}_confirmBtn");
                topNoButton.Text = LanguageUtils.LocalizedString($"{intervention.message}_denyBtn");

                topCellTitle.Text = LanguageUtils.LocalizedString($"{intervention.message}_Title");
                topCellText.Text = LanguageUtils.LocalizedString($"{intervention.message}_Text");

                recycler.Visibility = ViewStates.Visible;

                resetOverlay();

                if (intervention.approved) {
                    operatorApprovalInterventionApprovedCallback();
                    return;
                }

                var onBtnYesClickListener = isInterventionEnabled ? new OnClickListener(() =>
                {
                    executeApproveIntervention(intervention, () => {
                        operatorApprovalInterventionApprovedCallback();
                        interventionApproved();
                    });
                }) : null;

                topYesButton.SetOnClickListener(onBtnYesClickListener);

                topNoButton.SetOnClickListener(new OnClickListener(() =>
                {
                    editAction?.Invoke();
                }));
            }

            /// <summary>
            /// isRecyclerVisible shows or hides the inner list, shouldRemoveItems makes Done remove
            /// the listed items before approving, and okBtn picks the "okBtn" label over
            /// "interventionDoneButton".
            /// </summary>
            private void setupSingleButtonIntervention(AbstractInterventionResult intervention, Action interventionApproved, bool isRecyclerVisible = true, bool shouldRemoveItems = false, bool okBtn = false) {
                topDoneButton.Visibility = ViewStates.Visible;
                ageButtonLayout.Visibility = ViewStates.Invisible;
                topDoneButton.Text = LanguageUtils.LocalizedString(okBtn ? "okBtn" : "interventionDoneButton").ToUpper();

                var intevTitleKey = $"{intervention.message}_Title";
                var interventionMessageKey = $"{intervention.message}_Text";
                var intevTitle = LanguageUtils.LocalizedString(intevTitleKey);
                var interventionMessageText = LanguageUtils.LocalizedString(interventionMessageKey);
                // A lookup that returns its own key means there is no translation, so the body
                // text is blanked; the title gets no such check.
                if (LanguageUtils.LocalizedString(interventionMessageKey) == interventionMessageKey)
                {
                    interventionMessageText = "";
                }
       
                // A "{cartType}" placeholder causes the whole text to be replaced by the cart-type
                // configuration's scan instruction for the current order, looked up with the same
                // key.
                if (interventionMessageText.Contains("{cartType}"))
                {
                    var cartTypeConfiguration = SmartResolver.GetInstance<ICartTypesConfiguration>();
                    var order = SmartResolver.GetInstance<ITransactionLifecycleManager>();
                    interventionMessageText = cartTypeConfiguration.GetScanInstructionText(order.GetSmartOrder(), interventionMessageKey);
                }

                topCellTitle.Text = intevTitle;
                topCellText.Text = interventionMessageText;

                recycler.Visibility = isRecyclerVisible ? ViewStates.Visible : ViewStates.Gone;

                resetOverlay();

                if (intervention.approved) {
                    InterventionApproveCallback();
                    return;
                }

                // Shows this card's done state first, then lets the adapter scroll to the next
                // card.
                var callback = new Action(() => {
                    InterventionApproveCallback();
                    interventionApproved();
                });

                var onBtnClickListener = isInterventionEnabled ? new OnClickListener(() =>
                {
                    Action executeInterventionApprove = () =>
                    {
                        executeApproveIntervention(intervention, callback);
                    };

                    // Removal comes first, and approval starts only when removeItemsAction invokes
                    // its completion. If removeItemsAction is null, the ?. skips the call and
                    // approval never starts.
                    if (shouldRemoveItems)
                    {
                        executeRemoveItemsApproveIntervention(() => 
                        {
                            executeInterventionApprove();
                        });
                    }
                    else
                    {
                        executeInterventionApprove();
                    }
                }) : null;

                // A null listener, used when interventions are disabled, also clears any listener
                // left from an earlier binding.
                topDoneButton.SetOnClickListener(onBtnClickListener);
            }

            /// <summary>
            /// Yes approves directly. No switches the card to its second title and text, reveals
            /// the item list, and turns Done into the step that removes those items. That path
            /// marks the card done without calling interventionConfirm.
            /// </summary>
            public void setAgeRestrictionButtonsOnclick(AbstractInterventionResult intervention, Action interventionApproved) {
                var onBtnYesClickListener = isInterventionEnabled ? new OnClickListener(() =>
                {
                    executeApproveIntervention(intervention, () => 
                    {
                        operatorApprovalInterventionApprovedCallback();
                        interventionApproved();
                    });
                }) : null;

                var onBtnNoClickListener = isInterventionEnabled ? new OnClickListener(() => 
                {
                    revealView(recycler);

                    topDoneButton.Text = LanguageUtils.LocalizedString("interventionDoneButton");
                    topCellTitle.Text = LanguageUtils.LocalizedString($"{intervention.message}_Title2");
                    topCellText.Text = LanguageUtils.LocalizedString($"{intervention.message}_Text2");

                    topDoneButton.Visibility = ViewStates.Visible;
                    ageButtonLayout.Visibility = ViewStates.Invisible;

                    topDoneButton.SetOnClickListener(new OnClickListener(() => {
                        operatorApprovalInterventionDenyDoneButtonClicked(interventionApproved);
                    }));
                }) : null;

                topYesButton.SetOnClickListener(onBtnYesClickListener);
                topNoButton.SetOnClickListener(onBtnNoClickListener);
            }

            /// Interventions Actions
            private void executeApproveIntervention(AbstractInterventionResult intervention, Action callback) {
                // The callback runs only if the owner's interventionConfirm invokes it.
                interventionConfirm(intervention, callback);
            }

            // ---------- Overlays

            private void setDoneOverlay() {
                // The overlay content is shown and the solid background is replaced by the
                // drawable. revealView then fades the overlay in from alpha 0 to 1, which also
                // undoes the 0.8 alpha of the grayed state.
                var content = overlay.FindViewById<View>(Resource.Id.inteventionOverlayContent);
                content.Visibility = ViewStates.Visible;
                overlay.SetBackgroundColor(Color.Transparent);
                overlay.SetBackgroundResource(Resource.Drawable.intervention_overlay_background);

                revealView(overlay);
            }

            private void resetOverlay() {
                if (isInterventionEnabled) {
                    // Hides any done overlay left on a recycled holder; the buttons below are
                    // re-enabled for the same reason.
                    overlay.Visibility = ViewStates.Gone;
                } else {
                    setupGrayedOutOverlay();
                }
                topDoneButton.Enabled = true;
                topYesButton.Enabled = true;
                topNoButton.Enabled = true;
            }

            private void setupGrayedOutOverlay() {
                var content = overlay.FindViewById<View>(Resource.Id.inteventionOverlayContent);
                content.Visibility = ViewStates.Gone;
                // Drops the done-state drawable so the plain white color shows at 80% opacity,
                // with the content hidden.
                overlay.SetBackgroundResource(0);
                overlay.SetBackgroundColor(Color.White);
                overlay.Alpha = 0.8f;
                overlay.Visibility = ViewStates.Visible;
            }

            // ---------- Interventions Approval Callback

            private void operatorApprovalInterventionApprovedCallback() {
                // Disables only Yes and No; the Done button keeps its enabled state.
                setDoneOverlay();
                topYesButton.Enabled = false;
                topNoButton.Enabled = false;
            }

            private void operatorApprovalInterventionDenyDoneButtonClicked(Action interventionApproved) {
                // Removes this card's listed items; the card is marked done and the adapter moves
                // on only when the owner invokes the completion.
                this.removeItemsAction?.Invoke(items, () => 
                {
                    operatorApprovalInterventionApprovedCallback();
                    interventionApproved();
                });
            }

            private void executeRemoveItemsApproveIntervention(Action callback) {
                this.removeItemsAction?.Invoke(items, callback);
            }

            /// <summary>
            /// Single-button counterpart of operatorApprovalInterventionApprovedCallback: shows the
            /// done overlay and disables Done.
            /// </summary>
            private void InterventionApproveCallback() {
                setDoneOverlay();
                topDoneButton.Enabled = false;
            }

            private void revealView(View layout) {
                // Starts fully transparent so the view fades in rather than appearing at once.
                layout.Alpha = 0.0f;
                layout.Visibility = ViewStates.Visible;

                layout.Animate().Alpha(1f).Start();
            }
        }
    }
}
