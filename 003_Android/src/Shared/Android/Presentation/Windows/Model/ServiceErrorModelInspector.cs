/*
 * Holds a service error code, raising a property change on every set, even an unchanged value.
 */
namespace Shared
{
	public class ServiceErrorModelInspector : MvvmCross.ViewModels.MvxNotifyPropertyChanged, IServiceErrorModelInspector
	{
		private int _errorCode;

		public int errorCode
		{
			get
			{
				return this._errorCode;
			}
			set
			{
				this._errorCode = value;
				base.RaisePropertyChanged<int>(() => this.errorCode);
			}
		}
	}
}
