/*
 * Backs the settings screen where the server address and the HTTP proxy are chosen. The address
 * comes from configured environment values or from typed text. ServerIP and ProxyHost raise change
 * notifications so the view follows them. SaveConf stores the address through the application
 * lifecycle manager and then shows the splash screen.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
namespace Shared
{
    public class SettingsViewModel: BaseViewModel
    {
        public List<string> Addresses;
        private string _serverIP;

		public int selectedEnvPosition;

		string _proxyHost;

        public override void OnViewCreate()
        {
            base.OnViewCreate();
			selectedEnvPosition = 0;
            // Five localized environment labels, in this order, for the view to offer.
            Addresses = new List<string> { 
                LanguageUtils.LocalizedString("serverProduction"),
                LanguageUtils.LocalizedString("serverLocal"),
				LanguageUtils.LocalizedString("serverQa"),
                LanguageUtils.LocalizedString("serverUat"),
                LanguageUtils.LocalizedString("serverDev")
            };
            ServerIP = SmartResolver.GetInstance<IApplicationLifecycleManager>().GetServerIp();
			ProxyHost = SmartHttpClient.Instance.getProxyHost();
        }

		public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
		{
			base.WriteViewModelAttributes(viewModelAttributesMediator);
			viewModelAttributesMediator.PutInt("env", selectedEnvPosition);
		}
		public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
		{
			base.ReadViewModelAttributes(viewModelAttributesMediator);
			selectedEnvPosition = viewModelAttributesMediator.GetInt("env");
		}

        public string ServerIP
        {
            get
            {
                return _serverIP;
            }
            set
            {
                _serverIP = value;
                this.RaisePropertyChanged(() => ServerIP);
            }
        }

		public string ProxyHost
		{
			get
			{
				return _proxyHost;
			}
			set
			{
				_proxyHost = value;
				this.RaisePropertyChanged(() => ProxyHost);
			}
		}

        public void GoBack()
        {
			SmartResolver.GetInstance<IAdminNavigatior>().NavigateAsOperator();
        }
        public void setToQa()
        {
			IpSet(SmartResolver.GetInstance<IConfigurationFlag>().QA_IP());
		}

        public void setToProduction()
        {
            IpSet(SmartResolver.GetInstance<IConfigurationFlag>().ServerIp());
		}

        public void setToUat()
        {
			IpSet(SmartResolver.GetInstance<IConfigurationFlag>().UAT_IP());
		}

        public void setToDev()
        {
            IpSet(SmartResolver.GetInstance<IConfigurationFlag>().Dev_Ip());
		}

		public void setToBlank()
		{
			IpSet("");
		}

		public void ChangeProxyServer(String proxy)
		{
			if(proxy != "")
            {
				var portSeplit = proxy.Split(':');
				if (portSeplit.Length == 2)
				{
					String proxyHost = portSeplit[0];
					String proxyPort = portSeplit[1];

					SmartHttpClient.Instance.setProxyEnabled(true, proxyHost, proxyPort);
				}
				else
					SmartHttpClient.Instance.setProxyEnabled(false, null, null);
			}
			else
		    	SmartHttpClient.Instance.setProxyEnabled(false, null, null);
		}

		public void SaveConf()
        {
            // Fewer than four characters are taken as the last part of a local network address, so
            // "25" becomes the fixed local prefix, then "25", then port 8081.
            if (_serverIP.Length < 4) {
                _serverIP = localIpSet();
            }
            // _serverIP was written directly above, so IpSet runs after storing it to raise the
            // ServerIP change notification.
            SmartResolver.GetInstance<IApplicationLifecycleManager>().SetServerIp(_serverIP);
            IpSet(_serverIP);

            SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
        }

        /// <summary>
        /// Builds from the current _serverIP, so it must run before that field is overwritten.
        /// </summary>
        String localIpSet()
        {
            return "http://192.168.1." + _serverIP + ":8081";
        }

		private void IpSet(string serverip)
		{
			ServerIP = serverip;
		}
   
    }
}
