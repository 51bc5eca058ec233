/*
 * Contract for the cashier payment screen's top bar: whether to show a back button, its label, and
 * what a click does.
 */
using com.mivalin.android.core.sdk;
using com.mivalin.payment.cashier.core;

namespace com.mivalin.android.payment.cashier
{
	public interface IPosPaymentTopNavBar : ITopNavBarView
	{
		bool ShowBackButton();
		string BackButtonText();
		void OnBackButtonClick<TViewModel>(PosPaymentViewBase<TViewModel> activity) where TViewModel : PosPaymentViewModelBase;
    }
}
