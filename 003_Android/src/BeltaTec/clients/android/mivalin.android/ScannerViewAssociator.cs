/*
 * Moves a scanner view into a scan layout and adds its overlays to it: the scan animation, an
 * optional offline indicator, an admin text and a manual barcode button. The associated flag is
 * set once Associate runs with a non-null scan layout. AssociateAdminIndicator and
 * AssociateManualBarcodeButton always store their view, but attach it at once only when
 * associated; otherwise Associate attaches the stored views later. Disassociate detaches views,
 * while remove only forgets the stored references and clears the flag.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Shared;
using Android.Support.Constraints;
using Android.Graphics;

namespace com.mivalin.android.core.sdk.Controllers
{
    public class ScannerViewAssociator
    {
        /// <summary>
        /// Set by Associate and cleared only by remove; it decides whether the other Associate
        /// methods attach their view immediately or leave it for Associate.
        /// </summary>
        private bool associated = false;
        /// <summary>
        /// The button and its parent are kept so Associate can re-add the button on each call and
        /// Disassociate can take it out again.
        /// </summary>
        private View manualBarcodeButton = null;
        private ViewGroup manualBarcodeButtonParent = null;
        private View adminTv = null;

        public void Associate(
            RelativeLayout scannerView,
            RelativeLayout scanLayout, View ScanAnimation,
            OfflineIndicatorGenerator offlineIndicatorAssociator)
        {
            // Without a scan layout nothing is attached and associated keeps its previous value.
            if (scanLayout == null)
                return;
            associated = true;

            // With no scanner view the scan area is hidden, but the manual barcode button is still
            // put back into its parent.
            if (scannerView == null)
            {
                scanLayout.Visibility = ViewStates.Gone;
                if (manualBarcodeButton != null)
                    AssociateManualBarcodeButton(manualBarcodeButton, manualBarcodeButtonParent);
                return;
            }
            scanLayout.Visibility = ViewStates.Visible;
            // An Android view can have only one parent, and adding a view that already has one
            // throws, so the scanner view is detached from any earlier layout first.
            if (scannerView.Parent != null)
                (scannerView.Parent as ViewGroup).RemoveView(scannerView);
            scanLayout.AddView(scannerView, new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            scannerView.AddView(ScanAnimation);

            var textView = offlineIndicatorAssociator?.generateOfflineIndicatorTextView(scanLayout.Context);
            if (textView != null)
            {
                scannerView.AddView(textView);
            }

            if (manualBarcodeButton != null)
                AssociateManualBarcodeButton(manualBarcodeButton, manualBarcodeButtonParent);

            // The admin indicator built earlier by AssociateAdminIndicator is moved from any
            // previous parent onto the current scanner view.
            if (adminTv != null)
            {
                if (adminTv.Parent != null)
                    (adminTv.Parent as ViewGroup).RemoveView(adminTv);
                scannerView.AddView(adminTv);
            }
        }

        /// <summary>
        /// Builds a text from the localized admin label followed by the current order id, centred
        /// at the bottom with a 66 dp left margin and a 20 px top margin. The view is stored
        /// whether or not it is attached now, so a later Associate can place it.
        /// </summary>
        public void AssociateAdminIndicator(RelativeLayout scannerView)
        {
            TextView adminIndicator = new TextView(scannerView.Context);
            adminIndicator.Text = string.Format("{0} {1}", LanguageUtils.LocalizedString("adminModeIndicator"), SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder().id);
            adminIndicator.SetTextColor(Color.AntiqueWhite);
            adminIndicator.TextAlignment = Android.Views.TextAlignment.Center;
            adminIndicator.Gravity = GravityFlags.Center;
            adminIndicator.TextSize = 15;
            RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.CenterHorizontal);
            layoutParams.AddRule(LayoutRules.AlignParentBottom);
            layoutParams.SetMargins(DpiToPixelConverter.Convert(66), 20, 0, 0);
            adminIndicator.LayoutParameters = layoutParams;
            if (associated)
                scannerView.AddView(adminIndicator);
            adminTv = adminIndicator;
        }
        public void AssociateManualBarcodeButton(View manualBarcodeButton, ViewGroup parent)
        {
            this.manualBarcodeButtonParent = parent;
            this.manualBarcodeButton = manualBarcodeButton;
            if (associated)
                parent.AddView(manualBarcodeButton);
        }

        /// <summary>
        /// Removes the manual button, then drops every scanner view child from index 2 upward,
        /// keeping the first two. For example, with 5 children, the children at 2, 3 and 4 go. It
        /// then empties the scanner view's parent, and swallows any exception from these steps.
        /// </summary>
        public void Disassociate(RelativeLayout scannerView)
        {
            manualBarcodeButtonParent?.RemoveView(manualBarcodeButton);
            try
            {
                if (scannerView != null)
                    scannerView.RemoveViews(2, scannerView.ChildCount - 2);
                (scannerView.Parent as ViewGroup)?.RemoveAllViews();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only forgets the stored views and resets the flag; views already attached stay where
        /// they are.
        /// </summary>
        public void remove()
        {
            manualBarcodeButton = null;
            manualBarcodeButtonParent = null;
            adminTv = null;
            associated = false;
        }
    }
}
