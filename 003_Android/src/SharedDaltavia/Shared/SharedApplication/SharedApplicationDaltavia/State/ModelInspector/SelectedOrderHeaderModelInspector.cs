/*
 * Holds the selected order's id, the chosen details tab and a lookup flag. Setting the id raises
 * change notifications for the id and its localized label. All three values are saved and restored
 * in one fixed order.
 */
using System;

namespace Shared
{
    public class SelectedOrderHeaderModelInspector : BaseLifecycleModelInspector, ISelectedOrderHeaderModelInspector
    {    
        private long _orderId;
		public long OrderId 
		{
			get
			{
				return _orderId;
			}
			set
			{
				_orderId = value;
				RaisePropertyChanged(() => OrderId);
				// OrderIdText is built from OrderId, so it must be notified whenever the id
				// changes.
				RaisePropertyChanged(() => OrderIdText);
			}
		}
        
		public string OrderIdText
		{
			get
			{
				var orderNumberLabel = LanguageUtils.LocalizedString("transactionNumber");


				return String.Format("{0} {1}", orderNumberLabel, OrderId);
			}
		}
		
		public bool shouldDoOrderLookup {get; set;}

		public AdminOrderDetailsIndex selectedTab {get; set;}

        public override void Clear()
        {
            base.Clear();
			// Going through the property raises both notifications; shouldDoOrderLookup is left
			// unchanged.
			OrderId = 0;
			selectedTab = AdminOrderDetailsIndex.Status;
        }

        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            // The write order (id, tab, flag) must match the read order in OnRestoreState.
            serializer.WriteLong(_orderId);
            serializer.WriteEnum(selectedTab);
            serializer.WriteBoolean(shouldDoOrderLookup);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            // Writes the backing field directly, so no change notifications fire on restore.
            _orderId = deserializer.ReadLong();
            selectedTab = deserializer.ReadEnum<AdminOrderDetailsIndex>();
            shouldDoOrderLookup = deserializer.ReadBoolean();
        }
    }
}
