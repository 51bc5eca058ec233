/*
 * Passes the current order, a follow-up action and the HUD flag to a caller-supplied handler, and
 * the follow-up decides from user type and order status whether to navigate away or run the
 * callback.
 */
using System;
using MivaLin;

namespace Shared
{
	public class OrderRefresh
	{
		public void CheckOrderPushed(Action<SmartOrder, Action, bool> executeActionHandler, Action callback, bool shouHud = false)
		{
			Action afterOrderLookup = () =>
			{
				bool isOperator = SmartResolver.GetInstance<IUserLifecycleManager>().GetUserType() == LifecycleUserType.Operator;
				// This is read when the follow-up runs, not when CheckOrderPushed was called.
				var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
				if (!isOperator)
				{
					if (smartOrder.status == OrderStatus.Validated || smartOrder.status == OrderStatus.Pending || smartOrder.status == OrderStatus.Locked)
					{
						SmartResolver.GetInstance<ILocalizationUtil>().NavigateWithActiveOrder();
						return;
					}
				}
				if (isOperator && smartOrder.status != OrderStatus.Active)
				{
					SmartResolver.GetInstance<IAdminNavigatior>().ExitEditOrderMode();
					return;
				}

				callback?.Invoke();
			};
			executeActionHandler(SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder(), afterOrderLookup, shouHud);
		}
	}
}
