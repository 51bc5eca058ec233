/*
 * Shows an order's invoice image and lets the user switch the invoice type and share the invoice
 * as a PDF. OnCreate shows the order total in the nav bar and binds the image, the switch's
 * enabled state and UsingRegularInvoice to the view model's historicalOrdersModelInspector. It
 * then registers the activity as the switch's listener. The switch is checked when the regular
 * invoice is not in use; user toggles after OnResume refetch the image, while the resumed and
 * isInEditMode flags stop programmatic changes from doing so. Sharing fetches the file, writes it
 * to the external cache and sends a FileProvider URI to a chooser, and going back empties the
 * internal cache.
 */
using System;
using System.IO;
using Android.Views;
using MvvmCross.Platforms.Android.Views;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using Android.OS;
using Shared;
using MvvmCross;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding.BindingContext;
using com.mivalin.android.core.sdk;
using Android.Support.V4.Content;
using Android.Net;
using com.mivalin.android.core.Views.Image;

namespace com.mivalin.android.core
{
    [Activity(Label = "Invoice", ScreenOrientation = ScreenOrientation.Portrait)]
    public class InvoiceView : BaseView<InvoiceViewModel>, RadioGroup.IOnCheckedChangeListener
    {
        SmartTextToggleButton switchInvoice;
        bool isInEditMode = false;
        bool resumed;

        /// <summary>
        /// Setting this leaves the switch checked exactly when value is false, so true gives
        /// unchecked. isInEditMode is raised meanwhile so OnCheckedChanged does not refetch for
        /// this change. Reads come from the inspector, not from the switch.
        /// </summary>
        public bool UsingRegularInvoice
        {
            get => ViewModel.historicalOrdersModelInspector.UsingRegularInvoice;
            set
            {
                isInEditMode = true;
                if (switchInvoice.Checked == value)
                    switchInvoice.Checked = !value;
                isInEditMode = false;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.view_invoice);
            setNavBar();
            // the total of the order whose invoice this is: the one just paid, else the one chosen in the history
            var order = SmartResolver.GetInstance<IInvoiceNavigator>().orderFinished ? ViewModel.GetSmartOrder()
                : SmartResolver.GetInstance<IHistoricalOrdersModelInspector>().HistoricalOrders?.Find(o => o.id == ViewModel.historicalOrdersModelInspector.OrderId);
            if (order != null)
            {
                topNavBarView.TotalVatIncludedPrice = order.totalPrice;
            }
            
            this.overrideFonts(false);
            FontsManager.Instance.overrideFont(FindViewById<SmartScalableTextView>(Resource.Id.shareTextView));

            var button = FindViewById<LinearLayout>(Resource.Id.invoiceShareButton);
            safeClickImposer.Impose(button, () =>
            {
                shareInvoice();
            });

            // Must be found before the bindings below are applied, since the UsingRegularInvoice
            // setter they may call reads switchInvoice.
            switchInvoice = FindViewById<SmartTextToggleButton>(Resource.Id.switchInvoice);


            var invoiceImageView = FindViewById<ScaleImageView>(Resource.Id.invoicepdfview);
            var set = this.CreateBinding<ScaleImageView>(invoiceImageView)
                .For(iv => iv.RawImage)
                .To<InvoiceViewModel>(vm => vm.historicalOrdersModelInspector.InvoiceImage)
                .Apply();

            var set2 = this.CreateBinding<SmartTextToggleButton>(switchInvoice)
                .For(b => b.Enabled)
                .To<InvoiceViewModel>(vm => vm.historicalOrdersModelInspector.SwitchInvoiceEnabled)
                .Apply();

            var set3 = this.CreateBinding<InvoiceView>(this)
                .For(v => v.UsingRegularInvoice)
                .To<InvoiceViewModel>(vm => vm.historicalOrdersModelInspector.UsingRegularInvoice)
                .Apply();

            switchInvoice.SetOnCheckedChangeListener(this);
            }

        protected override void OnStart()
        {
            base.OnStart();
            // The image is fetched only when the inspector has none yet, using the switch state; a
            // missing switch counts as unchecked.
            if (ViewModel.historicalOrdersModelInspector.InvoiceImage == null)
            {
                ViewModel.GetInvoiceImage(switchInvoice != null && switchInvoice.Checked);
            }
        }
         
        protected override void OnResume()
        {
            base.OnResume();
            // Runs while resumed is still false, so syncing the switch to the inspector here does
            // not trigger a refetch in OnCheckedChanged.
            switchInvoice.Checked = !ViewModel.historicalOrdersModelInspector.UsingRegularInvoice;
            resumed = true;
        }
        protected override void OnPause()
        {
            resumed = false;
            base.OnPause();
            GC.Collect();
        }

        public override void OnBackPressed()
        {
            // backPressed turns repeat presses into no-ops. The first press navigates back in the
            // view model, empties the cache directory and finishes the activity.
            if (backPressed)
                return;
            backPressed = true;
            ViewModel.GoBack();
            clearCache();
            Finish();
        }

        /// <summary>
        /// Counts as checked only when the switch is visible, so a hidden switch always requests
        /// false.
        /// </summary>
        bool isInvoiceSwitchExistsAndChecked()
        {
            return switchInvoice.Visibility == ViewStates.Visible && switchInvoice.Checked;
        }

        /// <summary>
        /// Deletes each entry directly under the internal cache directory. It returns false if any
        /// deletion fails or anything throws.
        /// </summary>
        bool clearCache() 
        {
            try
            {
                // A Java.IO.File object for your internal cache dir:
                var success = true;
                var dir = this.BaseContext.CacheDir;
                var children = dir.ListFiles();
                foreach (var child in children)
                {
                    var del = child.Delete();
                    if (!del)
                        success = false;
                }
                    return success;
            }
            catch
            {
                return false;
            }

        }

        public void OnCheckedChanged(RadioGroup group, int checkedId)
        {
            // Only changes made while resumed and outside the UsingRegularInvoice setter refetch
            // the image, with the new checked state.
            if (resumed && !isInEditMode)
            {
                ViewModel.GetInvoiceImage(switchInvoice.Checked);
            }
        }

        void share(byte[] data)
        {
            // Installs a VM policy built from an empty builder, replacing any StrictMode VM checks
            // for the whole process before the file is shared.
            var builder = new StrictMode.VmPolicy.Builder();
            StrictMode.SetVmPolicy(builder.Build());
            var directoryPath = this.ExternalCacheDir;
            // The file name never changes, so each share overwrites the previous invoice.pdf; the
            // Java.IO.File below points at the same file.
            string path = directoryPath.AbsolutePath + "/invoice.pdf";
            System.IO.File.WriteAllBytes(path, data);

            Java.IO.File newFile = new Java.IO.File(directoryPath, "invoice.pdf");
            // The authority is the package name plus .fileprovider, which must match a provider
            // declared by the app. The read-permission flag lets the receiving app open the URI.
            Android.Net.Uri contentUri = FileProvider.GetUriForFile(this.ApplicationContext, this.ApplicationContext.PackageName + ".fileprovider", newFile);

            var shareIntent = new Android.Content.Intent(Android.Content.Intent.ActionSend);
            shareIntent.AddFlags(Android.Content.ActivityFlags.GrantReadUriPermission);
            shareIntent.SetType("application/pdf");
            shareIntent.PutExtra(Android.Content.Intent.ExtraStream, contentUri);
            shareIntent.PutExtra(Android.Content.Intent.ExtraSubject, ViewModel.getShareSubject());
            shareIntent.PutExtra(Android.Content.Intent.ExtraText, ViewModel.getShareContent());
            StartActivity(Android.Content.Intent.CreateChooser(shareIntent, ViewModel.getShareTitle()));
        }

  

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }



        void shareInvoice()
        {
            // The callback reads InvoiceFile from the inspector, so it relies on GetInvoiceFile
            // storing the bytes there before calling it.
            ViewModel.GetInvoiceFile(isInvoiceSwitchExistsAndChecked(), new Action(() =>
            { share(ViewModel.historicalOrdersModelInspector.InvoiceFile); }));
        }

    }
}
