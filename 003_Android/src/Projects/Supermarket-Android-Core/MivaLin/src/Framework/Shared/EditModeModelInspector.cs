/*
 * Tracks whether the current order is being edited and whether the edit changed it. Turning
 * isEditMode on snapshots the order's carts, items and scanned bags and caches the order id.
 * didMakeChanges then compares the live order with that snapshot. The edit flags and the item and
 * cart snapshots are saved and restored, and Clear resets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.MivaLin;

namespace Shared {
    /// <summary> This inspector saves data related to editing an order or failed order. </summary>
    public class EditModeModelInspector : BaseLifecycleModelInspector, IEditModeModelInspector {
        private bool _isEditMode;
        public bool isEditMode {
            get => _isEditMode;
            // Each assignment of true retakes the snapshot from the current order. Assigning false
            // keeps the snapshot but turns off owned-bags editing.
            set {
                _isEditMode = value;
                if (value) {
                    initializeOldLists();
                    saveOrderToCache();
                }
                if (!value) { // set to false when set is false
                    isEditOwnedBagsMode = false;
                }
            }
        }

        /// <summary>
        /// if model is in price overide edit mode
        /// </summary>        
        public bool didPriceOverride { get; set; }

        public bool isEditOwnedBagsMode { get; set; }
        public OrderFilterStatus editedOrderStatus { get; set; }
        private List<ScannedItem> oldItemList = null;
        private List<ScannedShoppingBag> oldScannedShoppingBags = null;
        private List<Cart> oldCartList = null;

        /// <summary>
        /// Caches the current order's id, using the id's string form as the key.
        /// </summary>
        private static void saveOrderToCache() {
            var orderId = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder().id;
            SmartResolver.GetInstance<ICacher>().SaveLong(orderId.ToString(), orderId);
        }

        private void initializeOldLists() {
            SmartOrder order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            oldCartList = order.carts;
            oldItemList = order.items;
            oldScannedShoppingBags = order.scannedShoppingBags;
        }

        /// <summary>
        /// Check if we made any changes to the order in edit Mode
        /// </summary>
        public bool didMakeChanges() {
            // Without a snapshot there is nothing to compare against, so no change is reported,
            // even after a price override.
            if (oldCartList == null || oldItemList == null) {
                return false;
            }
            if (didPriceOverride) {
                return true;
            }
            var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            var items = smartOrder.items;
            var carts = smartOrder.carts;
            var bags = smartOrder.scannedShoppingBags;
            // A count difference alone counts as a change. Bag counts are compared only when a bag
            // snapshot exists.
            if (items.Count != oldItemList.Count || carts.Count != oldCartList.Count || (oldScannedShoppingBags != null && bags.Count != oldScannedShoppingBags.Count)) {
                return true;
            }

            // Except uses default equality and returns distinct elements, so this checks
            // membership only. For example, with old items A, B and current items A, C, the counts
            // match. Removed is then B and added is C, so the result is true.
            var removedItems = oldItemList.Except(items).ToList();
            var addedItems = items.Except(oldItemList).ToList();
            if (removedItems.Count > 0 || addedItems.Count > 0) {
                return true;
            }
            var removedCarts = oldCartList.Except(carts).ToList();
            var addedCarts = carts.Except(oldCartList).ToList();
            if (removedCarts.Count > 0 || addedCarts.Count > 0) {
                return true;
            }
            if (oldScannedShoppingBags == null) {
                return false;
            }
            var removedBags = oldScannedShoppingBags.Except(bags).ToList();
            var addedBags = bags.Except(oldScannedShoppingBags).ToList();
            if (removedBags.Count > 0 || addedBags.Count > 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The write order must match the read order in OnRestoreState: edit flag, owned-bags flag,
        /// items, then carts.
        /// </summary>
        protected override void OnSaveState(ISerializer serializer, int flags) {
            serializer.WriteBoolean(_isEditMode);
            serializer.WriteBoolean(isEditOwnedBagsMode);
            serializer.WriteSerializableList(oldItemList, flags);
            serializer.WriteSerializableList(oldCartList, flags);
        }

        protected override void OnRestoreState(IDeserializer deserializer) {
            // Assigning the field directly skips the setter, which would otherwise retake the
            // snapshot and cache the order id.
            _isEditMode = deserializer.ReadBoolean();
            isEditOwnedBagsMode = deserializer.ReadBoolean();
            oldItemList = deserializer.ReadDeserializableList<ScannedItem>();
            oldCartList = deserializer.ReadDeserializableList<Cart>();
        }

        /// <summary>
        /// With the snapshots nulled, didMakeChanges reports no changes until edit mode is entered
        /// again.
        /// </summary>
        public override void Clear() {
            base.Clear();

            isEditOwnedBagsMode = false;
            _isEditMode = false;
            didPriceOverride = false;
            oldItemList = null;
            oldCartList = null;
        }
    }
}
