/*
 * Keeps the list of bag items. On every assignment, it aligns each bag's price, rewards and
 * quantity with the item that has the same barcode in the current order from the transaction
 * lifecycle manager. The list lives in a static field, so all instances share it. Saving and
 * restoring state writes and reads the field directly, without a resync or change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Shared;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class BagsModelInspector : BaseLifecycleModelInspector, IBagsModelInspector
    {
        private static List<ScannedItem> _bags;

        public List<ScannedItem> Bags
        {
            get
            {
                return _bags;
            }
            set
            {
                _bags = value;
                syncOrderWithBags();
                RaisePropertyChanged(() => Bags);
            }
        }

        /// <summary>
        /// Updates the bags with the price, rewards and quantity of the matching items in the order.
        /// </summary>
        public void syncOrderWithBags()
        {
            SmartOrder smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();

            // There is nothing to align when the list is null or empty, which also covers Clear
            // setting Bags to null.
            if (_bags == null || _bags.Count == 0) { return; };

            foreach (ScannedItem bag in _bags)
            {
                if (bag.hasPromos && bag.quantity == 0)
                {
                    bag.salePrice.totalPrice = 0;
                    bag.rewards = new List<PriceReductionReward>();
                };

                // A bag matches the first order item with a non-null barcode equal to its own. For
                // example, a bag with barcode B takes the price and quantity of order item B,
                // while a bag absent from the order is zeroed with an empty reward list.
                ScannedItem scannedItem = smartOrder.items.FirstOrDefault(si => si.barcode != null && si.barcode.Equals(bag.barcode));

                if (scannedItem != null)
                {
                    bag.salePrice.totalPrice = scannedItem.price;
                    bag.rewards = scannedItem.rewards;
                    bag.quantity = scannedItem.quantity;
                }
                else
                {
                    bag.salePrice.totalPrice = 0;
                    bag.rewards = new List<PriceReductionReward>();
                    bag.quantity = 0;
                }
            }
        }

        public override void Clear()
        {
            base.Clear();
            Bags = null;
        }

        /// <summary>
        /// Gets the index of the bag with the current scanned barcode.
        /// </summary>
        public int getBagIndex(ScannedItem currentScannedItemChange)
        {
            var currentScannedItemIndex = -1;
            // The loop does not stop on a match, so the last matching index wins: bags with
            // barcodes A, B, A give 2 for A, and no match gives -1. Bags must not be null here.
            for (int i = 0; i < Bags.Count; i++)
            {
                var bag = Bags[i];
                if (bag.barcode == currentScannedItemChange.barcode)
                {
                    currentScannedItemIndex = i;
                }
            }

            return currentScannedItemIndex;
        }

        protected override void OnSaveState(ISerializer serializer, Int32 flags)
        {
            serializer.WriteSerializableList(_bags, flags);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            _bags = deserializer.ReadDeserializableList<ScannedItem>();
        }
    }
}
