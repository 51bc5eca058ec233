/*
 * Portrait settings screen for choosing a server environment and editing the server IP and proxy
 * host. The two text fields are bound to ServerIP and ProxyHost. Dropdown positions map to
 * environments: 0 production, 1 blank (typed by hand), 2 QA, 3 UAT and 4 Dev. getSelected maps the
 * current ServerIP back to a position. The save button stores the configuration and then applies
 * the proxy field's text.
 */
using Android.App;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using Shared;
using System.Linq.Expressions;
using Android.Widget;
using static Android.Widget.AdapterView;
using Java.Lang;
using com.mivalin.android.core.sdk;
using Android.OS;
using Android.Views.InputMethods;
using static Android.Views.View;
using Android.Content.PM;

namespace com.mivalin.android.core
{
    [Activity(Label = "SettingsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingsActivity : BaseView<SettingsViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_settings);

            // Position 0 doubles as "not yet chosen", so the position is derived from ServerIP
            // whenever it is 0. A production match also yields 0.
            if (ViewModel.selectedEnvPosition == 0)
            {
                ViewModel.selectedEnvPosition = getSelected();
            }

            setNavBar();

            setSaveButton();
        }

        protected override void LoadView()
        {
            var serverIpEditText = FindViewById<EditText>(Resource.Id.serverIpEditText);
            var serverIpBinding = this.CreateBinding(serverIpEditText);
            serverIpBinding.For(v => v.Text).To((SettingsViewModel vm) => vm.ServerIP).Apply();

            var proxyEditText = FindViewById<EditText>(Resource.Id.proxyEditText);
            var proxyBindign = this.CreateBinding(proxyEditText);
            proxyBindign.For(v => v.Text).To((SettingsViewModel vm) => vm.ProxyHost).Apply();

            setSpinner();

            base.LoadView();
        }

        private void setSaveButton()
        {
            var saveBtn = FindViewById<SmartButton>(Resource.Id.saveButton);
            // SaveConf runs first; ChangeProxyServer then takes the proxy field's current text
            // directly from the view rather than from the bound ProxyHost.
            safeClickImposer.Impose(saveBtn, () => 
            {
                ViewModel.SaveConf();
                var proxyEditText = FindViewById<EditText>(Resource.Id.proxyEditText);
                ViewModel.ChangeProxyServer(proxyEditText.Text);
            });
        }

        private void setSpinner()
        {
            SmartDropdownView dropdownView = FindViewById<SmartDropdownView>(Resource.Id.serverDropdownView);
            dropdownView.dropdownItemsStr = ViewModel.Addresses;
            // Addresses must contain an entry at selectedEnvPosition, which ranges from 0 to 4
            // through the cases below.
            dropdownView.selectedItemText = new Java.Lang.String(ViewModel.Addresses[ViewModel.selectedEnvPosition]);

            dropdownView.SetOnItemSelected((int position) =>
            {
                onItemDropdownSelected(dropdownView, position);
            });
        }

        private void onItemDropdownSelected(SmartDropdownView dropdownView, int position)
        {
            ViewModel.selectedEnvPosition = position;
            dropdownView.selectedItemText = new Java.Lang.String(ViewModel.Addresses[position]);

            // Positions outside 0–4 only update the selection text and call no environment setter.
            switch (position)
            {
                case 0:
                    ViewModel.setToProduction();
                    break;
                case 1:
                    // For the blank entry, focus moves to the server IP field and the soft
                    // keyboard opens so the address can be typed.
                    showKeyboard();
                    ViewModel.setToBlank();
                    break;
                case 2:
                    ViewModel.setToQa();
                    break;
                case 3:
                    ViewModel.setToUat();
                    break;
                case 4:
                    ViewModel.setToDev();
                    break;
            }
        }
        
        /// <summary>
        /// Compares ServerIP against each configured address in turn, and the first match wins.
        /// Example: a ServerIP equal to QA_IP gives 2. Any value matching none of them gives 1, the
        /// blank entry.
        /// </summary>
        private int getSelected()
        {
            int index;
            var serverIp = ViewModel.ServerIP;
            if (serverIp == SmartResolver.GetInstance<IConfigurationFlag>().ServerIp())
            {
                index = 0;
            }
            else if (serverIp == SmartResolver.GetInstance<IConfigurationFlag>().QA_IP())
            {
                index = 2;
            }
            else if (serverIp == SmartResolver.GetInstance<IConfigurationFlag>().UAT_IP())
            {
                index = 3;
            }
            else if (serverIp == SmartResolver.GetInstance<IConfigurationFlag>().Dev_Ip())
            {
                index = 4;
            }
            else
            {
                index = 1;
            }

            return index;
        }

        private void showKeyboard()
        {
            var serverIp = FindViewById<EditText>(Resource.Id.serverIpEditText);
            serverIp.RequestFocus();

            var inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            inputMethodManager.ShowSoftInput(serverIp, ShowFlags.Implicit);
        }

        public override void OnBackPressed()
        {
            // Repeat presses are ignored once the flag is set, so GoBack runs only once.
            if (backPressed)
            {
                return;
            }

            backPressed = true;
            ViewModel.GoBack();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // A full managed garbage collection is forced every time this screen pauses.
            System.GC.Collect();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
