/*
 * Default cashier top bar plus the setup that registers it. Back navigation depends on how many
 * payment options the current order's store offers. CashierAndroidSetup puts this bar in
 * SmartResolver as the IPosPaymentTopNavBar singleton, which PosPaymentViewBase.setNavBar
 * resolves.
 */
using Android.Widget;
using Android.Graphics;
using Android.Support.V4.View;
using Android.OS;
using Android.Content;
using Android.Runtime;
using com.mivalin.android.core;
using Shared;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using com.mivalin.payment.cashier.core;

namespace com.mivalin.android.payment.cashier
{
	public class PosPaymentTopNavBar : DefaultTopNavBar, IPosPaymentTopNavBar
	{
		public virtual bool ShowBackButton()
		{
            // The back button is shown only when the store has more than one payment option: two
            // options gives true, while one option or a null list gives false.
            SmartOrder order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            return order.store.paymentOptions != null && order.store.paymentOptions.Count > 1;
		}

		public virtual string BackButtonText()
		{
			return LanguageUtils.LocalizedString("back");
		}

		public virtual void OnBackButtonClick<TViewModel>(PosPaymentViewBase<TViewModel> activity)
			where TViewModel : PosPaymentViewModelBase
		{
			// Re-checks the current order's payment options when clicked, so the activity's back
			// handling runs only if more than one option exists at that moment.
			if(ShowBackButton())
			{
				activity.OnBackPressed();
			}
		}
	}

	public class CashierAndroidSetup : CashierBaseSetup
	{
        public override void Initialize()
		{
            // Base setup runs first, then this bar is registered so that later resolutions of
            // IPosPaymentTopNavBar return this instance.
            base.Initialize();
            SmartResolver.RegisterSingleton<IPosPaymentTopNavBar>(new PosPaymentTopNavBar());
		}

	}

}
