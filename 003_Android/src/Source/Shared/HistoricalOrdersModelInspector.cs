/*
 * Holds a list of past orders for binding and keeps it across saved state. Setting the list raises
 * a change notification, while Clear drops it without one. Saving writes the list and then the
 * selected-historical-order inspector's state into the same stream. Restoring reads them back in
 * that same order, so the two methods must change together.
 */
using System.Collections.Generic;
using com.mivalin.client.api;

namespace Shared
{
	public class HistoricalOrdersModelInspector : BaseLifecycleModelInspector, IHistoricalOrdersModelInspector
	{
		List<SmartOrder> _historicalOrders;
		public List<SmartOrder> HistoricalOrders
		{
			get => _historicalOrders;
			set
			{
				_historicalOrders = value;
				RaisePropertyChanged(() => HistoricalOrders);
			}
		}
        
        #region IBaseLifecycleModelInspector implementation
        public override void Clear()
        {
            base.Clear();

            _historicalOrders = null;
        }
		#endregion

		#region ISavedStateOwner implementation

		protected override void OnSaveState(ISerializer serializer, int flags)
		{
			serializer.WriteSerializableList(_historicalOrders, flags);
			SmartResolver.GetInstance<ISelectedHistoricalOrderModelInspector>().SaveState(serializer, flags);
		}

		protected override void OnRestoreState(IDeserializer deserializer)
		{
			_historicalOrders = deserializer.ReadDeserializableList<SmartOrder>();
			SmartResolver.GetInstance<ISelectedHistoricalOrderModelInspector>().RestoreState(deserializer);
		}
        
		#endregion
	}
}
