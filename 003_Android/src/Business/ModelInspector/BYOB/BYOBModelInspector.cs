/*
 * Holds the shopping bag quantities picked for the current order and reports how they differ from
 * the order. ShoppingBagTypes is filled from outside; mergeShoppingBagTypesWithOrder turns it into
 * ShoppingBags, seeding each quantity and its originalQuantity baseline from the order's scanned
 * bags. addBag, removeBag and updateQuantity edit the listed bags in place and recompute
 * ItemsChanged. getQuantityDifferences then builds one delta entry per changed bag, compared
 * against the order's current quantities. Only ShoppingBags and ItemsChanged are saved and
 * restored.
 */
using Shared.MivaLin.Model;
using System.Collections.Generic;
using static Shared.BarcodeEntryAction;

namespace Shared
{
    public class BYOBModelInspector : BaseLifecycleModelInspector, IBYOBModelInspector
    {
        private List<ScannedShoppingBag> _shoppingBags;
        public List<ScannedShoppingBag> ShoppingBags
        {
            get => _shoppingBags;
            set
            {
                _shoppingBags = value;
                RaisePropertyChanged(() => ShoppingBags);
            }
        }

        public List<ShoppingBag> ShoppingBagTypes { get; set; }

        /// <summary>
        /// True while at least one bag's quantity differs from its originalQuantity, so it is false
        /// right after a merge.
        /// </summary>
        private bool _itemsChanged;
        public bool ItemsChanged
        {
            get => _itemsChanged;
            set
            {
                _itemsChanged = value;
                RaisePropertyChanged(() => ItemsChanged);
            }
        }

        /// <summary>
        /// Stops at the first differing bag; ShoppingBags must be non-null, since the loop does not
        /// check it.
        /// </summary>
        private void checkIfItemsChanged()
        {
            foreach (var shoppingBag in ShoppingBags)
            {
                if (shoppingBag.quantity != shoppingBag.originalQuantity)
                {
                    ItemsChanged = true;
                    return;
                }
            }
            ItemsChanged = false;
        }

        public void mergeShoppingBagTypesWithOrder()
        {
            // With no types loaded, ShoppingBags is left as it was rather than emptied.
            if (ShoppingBagTypes == null || ShoppingBagTypes.Count == 0)
                return;

            // The null-conditional chain yields null when there is no manager or order, and every
            // bag then starts at zero.
            var smartOrderBags = SmartResolver.GetInstance<ITransactionLifecycleManager>()?.GetSmartOrder()?.scannedShoppingBags;
            var newOrderBags = new List<ScannedShoppingBag>();

            foreach (var bag in ShoppingBagTypes)
            {
                var scannedBag = new ScannedShoppingBag(bag);
                var smartOrderScannedBag = smartOrderBags?.Find(b => b.id == scannedBag.id);

                // Taken from the order's bag with the same id, else 0; copying it into
                // originalQuantity makes it the baseline. Example: the order holds 2 of bag 5, so
                // quantity and originalQuantity are both 2.
                scannedBag.quantity = smartOrderScannedBag?.quantity ?? 0;
                scannedBag.originalQuantity = scannedBag.quantity;
                newOrderBags.Add(scannedBag);
            }

            ShoppingBags = newOrderBags;
        }

        /// <summary>
        /// The bag is looked up by id in ShoppingBags, so the argument need not be the listed
        /// instance; an unknown id changes nothing.
        /// </summary>
        public void addBag(ScannedShoppingBag bag)
        {
            var actualBag = getBagById(bag.id);

            if (actualBag == null)
                return;

            actualBag.quantity += 1;
            userChangedShoppingBag();
        }

        public void removeBag(ScannedShoppingBag bag)
        {
            var actualBag = getBagById(bag.id);

            // Keeps removeBag from taking a quantity below zero.
            if (actualBag == null || actualBag.quantity == 0)
                return;

            actualBag.quantity -= 1;
            userChangedShoppingBag();
        }

        public void updateQuantity(ScannedShoppingBag bag, int quantity)
        {
            var actualBag = getBagById(bag.id);

            if (actualBag == null)
                return;

            // Adds the value as a delta rather than setting it: passing 3 for a bag at 2 leaves 5.
            actualBag.quantity += quantity;
            userChangedShoppingBag();
        }

        /// <summary>
        /// Returns null when no bags are listed, else only the nonzero deltas. Example: 3 listed
        /// against 1 in the order gives +2; 0 listed against 2 gives -2.
        /// </summary>
        public List<ScannedShoppingBag> getQuantityDifferences(bool isEditMode)
        {
            if (ShoppingBags == null || ShoppingBags.Count == 0)
                return null;

            var smartOrderBags = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder()?.scannedShoppingBags;
            var differences = new List<ScannedShoppingBag>();

            foreach (var shoppingBag in ShoppingBags)
            {
                var smartOrderBag = smartOrderBags?.Find(bag => bag.id == shoppingBag.id);
                var quantityDifference = (shoppingBag.quantity - (smartOrderBag?.quantity ?? 0));

                if (quantityDifference != 0)
                {
                    // Works on a copy, so the listed bag keeps its quantity while the delta
                    // replaces it on the copy.
                    var difference = new ScannedShoppingBag(shoppingBag);
                    // The entry reason is EditOrder in edit mode and BYOB otherwise.
                    difference.entryMethod = new BarcodeEntryMethod(SELECTED, isEditMode ? BarcodeEntryReason.EditOrder : BarcodeEntryReason.BYOB);
                    difference.quantity = quantityDifference;
                    differences.Add(difference);
                }
            }
            return differences;
        }

        public override void Clear()
        {
            base.Clear();

            // ShoppingBagTypes is cleared too, so it must be loaded again before a later merge
            // does anything.
            ShoppingBags = null;
            ItemsChanged = false;
            ShoppingBagTypes = null;
        }

        private void userChangedShoppingBag()
        {
            checkIfItemsChanged();
            // Raised even though the list reference is unchanged, so views refresh after the
            // quantity edits made in place.
            RaisePropertyChanged(() => ShoppingBags);
        }

        private ScannedShoppingBag getBagById(long id)
        {
            // Linear search that returns the first bag with a matching id.
            foreach (var shoppingBag in ShoppingBags)
            {
                if (shoppingBag.id == id)
                    return shoppingBag;
            }

            return null;
        }

        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            // Written as the list then the flag; OnRestoreState reads them back in that same
            // order.
            serializer.WriteSerializableList(ShoppingBags, flags);
            serializer.WriteBoolean(ItemsChanged);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            ShoppingBags = deserializer.ReadDeserializableList<ScannedShoppingBag>();
            ItemsChanged = deserializer.ReadBoolean();
        }
    }
}
