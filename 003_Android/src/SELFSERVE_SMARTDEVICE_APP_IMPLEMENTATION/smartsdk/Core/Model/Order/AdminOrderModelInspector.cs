/*
 * Signals order updates to bound observers by raising a change on orderUpdated, which always reads
 * true.
 */
namespace Shared
{
	public class AdminOrderModelInspector : MvvmCross.ViewModels.MvxNotifyPropertyChanged, IAdminOrderModelInspector
	{
		public bool orderUpdated
		{
			get
			{
				return true;
			}
		}

		public void NotifyOrderUpdated()
		{
			RaisePropertyChanged(() => orderUpdated);
		}
	}
}
