/*
 * Keeps the selected store's name, id and ordering-inactive flag as bindable properties, and holds
 * a SmartBUConfiguration alongside them. Each property setter raises a change notification so
 * bound views refresh. Clear resets all four values. OnSaveState writes them and OnRestoreState
 * reads them back in one fixed order, so the two methods must stay in step.
 */
namespace Shared
{
    using System;
    using System.Linq.Expressions;
    using MvvmCross.ViewModels;
    using Shared.MivaLin;
    public class SelectedStoreActivityModelInspector : BaseLifecycleModelInspector, ISelectedStoreActivityModelInspector
    {
        private SmartBUConfiguration selectedBUConfiguration;

        private string _storeName;
        public string StoreName
        {
            get { return _storeName; }
            set
            {
                _storeName = value;
                RaisePropertyChanged(() => StoreName);
            }
        }

        private long _storeId;
        public long StoreId
        {
            get { return _storeId; }
            set
            {
                _storeId = value;
                RaisePropertyChanged(() => StoreId);
            }
        }

        private bool _isOrderingInActive;
        public bool IsOrderingInActive
        {
            get { return _isOrderingInActive; }
            set
            {
                _isOrderingInActive = value;
                RaisePropertyChanged(() => IsOrderingInActive);
            }
        }

        /// <summary>
        /// A store counts as selected only when its id is positive, so after Clear (id 0) this
        /// returns false.
        /// </summary>
        public Boolean IsStoreSelected()
        {
            return _storeId > 0;
        }

        /// <summary>
        /// Stored without any change notification, unlike the three properties above.
        /// </summary>
        public void SetSelectedBUConfiguration(SmartBUConfiguration selectedBUConfiguration)
        {
            this.selectedBUConfiguration = selectedBUConfiguration;
        }

        public SmartBUConfiguration GetSelectedBUConfiguration()
        {
            return selectedBUConfiguration;
        }

        /// <summary>
        /// Writes the backing fields directly, so no property-changed events are raised for the
        /// reset values.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            _storeName = null;
            _storeId = 0;
            this._isOrderingInActive = false;
            selectedBUConfiguration = null;
        }

        /// <summary>
        /// The order is string, long, boolean, then the configuration. OnRestoreState reads in
        /// exactly this order, and moving one write shifts every later read.
        /// </summary>
        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            serializer.WriteString(_storeName);
            serializer.WriteLong(_storeId);
            serializer.WriteBoolean(_isOrderingInActive);
            serializer.WriteSerializable(selectedBUConfiguration, flags);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            _storeName = deserializer.ReadString();
            _storeId = deserializer.ReadLong();
            _isOrderingInActive = deserializer.ReadBoolean();
            selectedBUConfiguration = deserializer.ReadDeserializable<SmartBUConfiguration>();
        }
    }
}
