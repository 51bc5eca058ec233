/*
 * Holds the sampling store-selection state: the store list and the selected store's id, name and
 * configuration. The Stores setter raises a change notification. Clear resets the selection and
 * drops the list without notifying. Save and restore write and read the four values in the same
 * order, and that order must stay the same for restored state to line up.
 */
using System.Collections.Generic;
using Shared;

namespace com.mivalin.Sampling.core
{
    public class StoreSelectionModelInspector : BaseLifecycleModelInspector, IStoreSelectionModelInspector
    {
        public long selectedStoreId { get; set; }

        public string selectedStoreName { get; set; }

        List<Store> _stores;

        public List<Store> Stores
        {
            get => _stores;
            set
            {
                _stores = value;
                RaisePropertyChanged(() => Stores);
            }
        }

        SmartBUConfiguration selectedBUConfiguration;

        public void SetSelectedBUConfiguration(SmartBUConfiguration selectedBUConfiguration)
        {
            this.selectedBUConfiguration = selectedBUConfiguration;
        }

        public SmartBUConfiguration GetSelectedBUConfiguration()
        {
            return selectedBUConfiguration;
        }

        public void ClearSelectedStore()
        {
            // An id of 0 together with null name and configuration stand for no selected store.
            selectedStoreId = 0;
            selectedStoreName = null;
            selectedBUConfiguration = null;
        }

        public override void Clear()
        {
            base.Clear();
            ClearSelectedStore();
            // The backing field is set directly, so Clear raises no Stores change notification.
            _stores = null;
        }

        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            serializer.WriteLong(selectedStoreId);
            serializer.WriteString(selectedStoreName);
            serializer.WriteSerializableList(_stores, flags);
            serializer.WriteSerializable(selectedBUConfiguration, flags);
        }

        /// <summary>
        /// Reads back in exactly the order written by OnSaveState: id, name, store list,
        /// configuration.
        /// </summary>
        protected override void OnRestoreState(IDeserializer deserializer)
        {
            selectedStoreId = deserializer.ReadLong();
            selectedStoreName = deserializer.ReadString();
            _stores = deserializer.ReadDeserializableList<Store>();
            selectedBUConfiguration = deserializer.ReadDeserializable<SmartBUConfiguration>();
        }
    }
}
