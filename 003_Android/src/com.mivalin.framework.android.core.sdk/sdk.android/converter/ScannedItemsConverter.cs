/*
 * Converts scanned-item lists between contract and client models, including bundles, whose member
 * items arrive as separate BundledScannedItemContract entries carrying a bundle id. Inbound,
 * bundle contracts are first turned into empty BundledScannedItem shells. Each scanned contract is
 * then routed by runtime type: bundle members are attached to the shell with the matching id,
 * online items go to OnlineScannedItemConverter, and all others go through the single-item
 * Convert. Outbound, a BundleContainer gathers plain item contracts plus, for each bundle, a
 * BundleContract and its members tagged with that bundle id. The per-field helper converters are
 * built once in the constructor and shared by every method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivalin.android.core.sdk.MivaLin.Model;
using com.mivalin.devices.api;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ScannedItemsConverter
    {
        protected PromotionConverter promotionConverter;
        protected PriceReductionRewardConverter priceReductionRewardConverter;
        protected DepositConverter depositConverter;
        protected SalePriceConverter salePriceConverter;
        protected BarcodeEntryMethodConverter entryMethodConverter;
        protected ScannedItemTypeConverter scannedItemTypeConverter;
        protected ReliabilityConverter reliabilityConverter;
        protected ActionConverter actionConverter;
        protected ItemDescriptionConverter descriptionConverter;
        protected ItemIdentifierConverter itemIdentifierConverter;
        protected WeightSignatureDataExtenderConverter weightSignatureConverter;
        /// <summary>
        /// This converter is obtained from SmartResolver rather than constructed. The inbound
        /// single-item Convert calls it through a null-conditional, so on that path a null instance
        /// yields null data extenders.
        /// </summary>
        protected IItemDataExtenderConverter itemDataExtenderConverter;
        protected BarcodeTypeConverter barcodeTypeConverter;
        private OnlineScannedItemConverter onlineScannedItemConverter;

        public ScannedItemsConverter()
        {
            this.promotionConverter = new PromotionConverter();
            // This helper receives the converter itself while the fields assigned after this line
            // are still null. Those fields are only set as the constructor continues.
            this.priceReductionRewardConverter = new PriceReductionRewardConverter(this);
            this.depositConverter = new DepositConverter();
            this.salePriceConverter = new SalePriceConverter();
            this.entryMethodConverter = new BarcodeEntryMethodConverter();
            this.scannedItemTypeConverter = new ScannedItemTypeConverter();
            this.reliabilityConverter = new ReliabilityConverter();
            this.actionConverter = new ActionConverter();
            this.descriptionConverter = new ItemDescriptionConverter();
            this.itemIdentifierConverter = new ItemIdentifierConverter();
            this.weightSignatureConverter = new WeightSignatureDataExtenderConverter();
            this.itemDataExtenderConverter = SmartResolver.GetInstance<IItemDataExtenderConverter>();
            this.barcodeTypeConverter = new BarcodeTypeConverter();
            // Created last, when every other field is already assigned, and given this converter
            // instance.
            this.onlineScannedItemConverter = new OnlineScannedItemConverter(this);
        }


        /// <summary>
        /// Converts contracts to client items. Bundle members are folded into their bundles, and
        /// the combined result is sorted by id.
        /// </summary>
        public List<ScannedItem> Convert(List<Shared.MivaLin.Contracts.Model.ScannedItemContract> scannedItemContracts, List<Shared.MivaLin.Contracts.Model.BundleContract> bundleContracts = null)
        {
            if (scannedItemContracts == null)
            {
                return null;
            }

            List<ScannedItem> scannedItems = new List<ScannedItem>();
            List<BundledScannedItem> bundles = new List<BundledScannedItem>();
            // Bundle shells must exist before the loop below, so that members can find them. A
            // bundle contract without an id converts to null and is dropped here.
            if (bundleContracts != null
                && bundleContracts.Count > 0)
            {
                foreach (Shared.MivaLin.Contracts.Model.BundleContract bundle in bundleContracts)
                {
                    BundledScannedItem bundledScannedItem = convert(bundle);
                    if (bundledScannedItem != null)
                    {
                        bundles.Add(bundledScannedItem);
                    }
                }
            }

            foreach (Shared.MivaLin.Contracts.Model.ScannedItemContract scannedItemContract in scannedItemContracts)
            {
                ScannedItem scannedItem = null;

                // Bundle members never go into scannedItems directly, because scannedItem stays
                // null on this branch. A member whose bundleId matches no shell is therefore
                // discarded.
                if (scannedItemContract is Shared.MivaLin.Contracts.Model.BundledScannedItemContract)
                {
                    // Find returns the first shell whose bundleId matches, or null if none does.
                    // If two bundles share an id, only the first one receives members.
                    BundledScannedItem bundle = bundles.Find(
                        delegate (BundledScannedItem item)
                        {
                            return item.bundleId == ((Shared.MivaLin.Contracts.Model.BundledScannedItemContract)scannedItemContract).bundleId;
                        });

                    ScannedItem subitem = Convert(scannedItemContract);

                    if (bundle != null
                        && subitem != null)
                    {
                        bundle.addScannedItem(subitem);
                        // A bundle's quantity is the sum of its members' quantities, starting from
                        // the 0 set in convert. For example, members with quantities 2 and 3 give
                        // a bundle quantity of 5.
                        bundle.quantity = bundle.quantity + subitem.quantity;
                    }
                }
                else if (scannedItemContract is Shared.MivaLin.Contracts.Model.OnlineScannedItemContract)
                {
                    // The online check must come before the generic branch, which would otherwise
                    // build a plain ScannedItem from this contract.
                    scannedItem = onlineScannedItemConverter.Convert(scannedItemContract as Shared.MivaLin.Contracts.Model.OnlineScannedItemContract);
                }
                else
                {
                    scannedItem = Convert(scannedItemContract);
                }

                if (scannedItem != null)
                {
                    scannedItems.Add(scannedItem);
                }
            }

            foreach(BundledScannedItem bundle in bundles)
            {
                // Bundles with no matched members are left out. A filled bundle takes the id of
                // its first member. For example, members with ids 7 and 9 give the bundle id 7, so
                // the sort places it between items 6 and 8.
                if (bundle.scannedItems != null && bundle.scannedItems.Count > 0)
                {
                    bundle.id = bundle.scannedItems[0].id;
                    scannedItems.Add(bundle);
                }
            }

            // OrderBy is a stable sort, so items with equal ids keep their insertion order: plain
            // and online items first, then bundles.
            scannedItems = scannedItems.OrderBy(si => si.id).ToList();
            return scannedItems;
        }

        /// <summary>
        /// Builds one plain ScannedItem, passing each contract field through its helper converter.
        /// The effective and regular weight signatures both go through the same
        /// weightSignatureConverter. Arguments are positional and must follow the ScannedItem
        /// constructor's order.
        /// </summary>
        public ScannedItem Convert(Shared.MivaLin.Contracts.Model.ScannedItemContract scannedItemContract)
        {
            if (scannedItemContract == null)
            {
                return null;
            }

            return new ScannedItem(
                scannedItemContract.id,
                new SmartBarcode(scannedItemContract.scannedBarcode, barcodeTypeConverter.Convert(scannedItemContract.barcodeType)),
                scannedItemContract.itemId,
                scannedItemContract.quantity,
                scannedItemContract.weight,
                promotionConverter.Convert(scannedItemContract.promotions),
                priceReductionRewardConverter.Convert(scannedItemContract.rewards),
                depositConverter.Convert(scannedItemContract.depositItem),
                scannedItemContract.hasDeposit,
                scannedItemContract.tagged,
                scannedItemContract.ageRestrictionValue,
                salePriceConverter.Convert(scannedItemContract.salePrice),
                entryMethodConverter.Convert(scannedItemContract.entryMethod),
                scannedItemTypeConverter.Convert(scannedItemContract.type),
                reliabilityConverter.Convert(scannedItemContract.reliability),
                actionConverter.convert(scannedItemContract.actions),
                descriptionConverter.Convert(scannedItemContract.description),
                itemIdentifierConverter.Convert(scannedItemContract.identifiers),
                weightSignatureConverter.Convert(scannedItemContract.effectiveWeightSignature),
                weightSignatureConverter.Convert(scannedItemContract.weightSignature),
                itemDataExtenderConverter?.Convert(scannedItemContract.dataExtenders));
        }

        public BundledScannedItem convert(Shared.MivaLin.Contracts.Model.BundleContract bundleContract)
        {
            // A bundle without an id could not be matched to its members, so it is rejected.
            // Because the id is known to be set past this point, the ?? 0 on bundleId below never
            // takes effect.
            if (bundleContract == null
                || bundleContract.id == null)
            {
                return null;
            }

            // The bundle barcode is always typed as QR, and the single bundle price fills both
            // totalPrice and unitPrice, falling back to 0 when absent. Quantity starts at 0 and is
            // summed from members by the list Convert.
            BundledScannedItem bundledScannedItem = new BundledScannedItem()
            {
                scannedBarcode = new SmartBarcode(bundleContract.scannedBarcode, BarcodeType.QR),
                salePrice = new SalePrice() { totalPrice = bundleContract.price ?? 0, unitPrice = bundleContract.price ?? 0 },
                bundleId = bundleContract.id ?? 0,
                weight = bundleContract.weight ?? 0,
                description = new ItemDescription(bundleContract.description, bundleContract.description),
                type = ScannedItemType.BUNDLE,
                quantity = 0
            };

            return bundledScannedItem;
        }

        /// <summary>
        /// This is the outbound counterpart of the list Convert. Bundles expand into a
        /// BundleContract plus member contracts, and every other item, online items included,
        /// becomes a plain ScannedItemContract. Everything is merged into one BundleContainer.
        /// </summary>
        public Shared.MivaLin.Contracts.Model.BundleContainer Convert(List<ScannedItem> scannedItems)
        {
            if (scannedItems == null)
            {
                return null;
            }

            Shared.MivaLin.Contracts.Model.BundleContainer bundleContainer = new Shared.MivaLin.Contracts.Model.BundleContainer();

            foreach(ScannedItem scannedItem in scannedItems)
            {
                if (scannedItem is BundledScannedItem)
                {
                    Shared.MivaLin.Contracts.Model.BundleContainer newConttainer = convert(scannedItem as BundledScannedItem);
                    if (newConttainer != null)
                    {
                        bundleContainer.add(newConttainer);
                    }
                    // This continue keeps a bundle from also being converted as a plain item,
                    // which would otherwise happen because BundledScannedItem is itself a
                    // ScannedItem.
                    continue;
                }
                
                Shared.MivaLin.Contracts.Model.ScannedItemContract scannedItemContract = Convert(scannedItem);
                if (scannedItemContract != null)
                {
                    bundleContainer.add(scannedItemContract);
                }
            }
            
            return bundleContainer;
        }

        /// <summary>
        /// Rewards, reliability and both weight signatures are sent as null, so these fields are
        /// read from contracts but not written back. scannedBarcode is read without a null check
        /// and must be set.
        /// </summary>
        public Shared.MivaLin.Contracts.Model.ScannedItemContract Convert(ScannedItem scannedItem)
        {
            if (scannedItem == null)
            {
                return null;
            }

            return new Shared.MivaLin.Contracts.Model.ScannedItemContract(
                scannedItem.id,
                scannedItem.scannedBarcode.Data,
                barcodeTypeConverter.Convert(scannedItem.scannedBarcode.BarcodeType),
                scannedItem.itemId,
                scannedItem.quantity,
                scannedItem.weight,
                promotionConverter.Convert(scannedItem.promotions),
                null,
                depositConverter.Convert(scannedItem.depositItem),
                scannedItem.hasDeposit,
                scannedItem.tagged,
                scannedItem.ageRestrictionValue,
                salePriceConverter.Convert(scannedItem.salePrice),
                entryMethodConverter.Convert(scannedItem.entryMethod),
                scannedItemTypeConverter.Convert(scannedItem.type),
                null,
                actionConverter.convert(scannedItem.actions),
                descriptionConverter.Convert(scannedItem.description),
                itemIdentifierConverter.Convert(scannedItem.identifiers),
                null, //effectiveWeightSignature
                null, //weightSignature
                itemDataExtenderConverter.Convert(scannedItem.dataExtenders));
        }

        /// <summary>
        /// Produces a container holding one BundleContract for the bundle and one
        /// BundledScannedItemContract for each member. Every member contract carries the bundle's
        /// id.
        /// </summary>
        public Shared.MivaLin.Contracts.Model.BundleContainer convert(BundledScannedItem bundledScannedItem)
        {
            if (bundledScannedItem == null)
            {
                return null;
            }

            Shared.MivaLin.Contracts.Model.BundleContainer bundleContainer = new Shared.MivaLin.Contracts.Model.BundleContainer();

            Shared.MivaLin.Contracts.Model.BundleContract bundleContract = new Shared.MivaLin.Contracts.Model.BundleContract(
               bundledScannedItem.scannedBarcode?.Data,
               bundledScannedItem.bundleId,
               bundledScannedItem.weight,
               bundledScannedItem.price,
               bundledScannedItem.description?.longValue);

            // Member contracts go straight into scannedItemContracts through AddRange, while the
            // bundle contract itself goes through add.
            List<Shared.MivaLin.Contracts.Model.BundledScannedItemContract> bundledScannedItems = convert(bundledScannedItem.scannedItems, bundledScannedItem.bundleId);
            bundleContainer.scannedItemContracts.AddRange(bundledScannedItems);
            bundleContainer.add(bundleContract);
            return bundleContainer;
        }

        /// <summary>
        /// A null or empty member list gives an empty list, never null, so the AddRange above
        /// always receives a list.
        /// </summary>
        public List<Shared.MivaLin.Contracts.Model.BundledScannedItemContract> convert(List<ScannedItem> bundledScannedItems, long bundleId)
        {
            //Fill in the scanned items
            List<Shared.MivaLin.Contracts.Model.BundledScannedItemContract> scannedItems = new List<Shared.MivaLin.Contracts.Model.BundledScannedItemContract>();
            if (bundledScannedItems != null
               && bundledScannedItems.Count > 0)
            {
                foreach (ScannedItem item in bundledScannedItems)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    // A member without a barcode is sent with null data and the Code128 type.
                    // Arguments are positional: identifiers come before description, and itemId
                    // and actions come after the data extenders. This order differs from the plain
                    // ScannedItemContract constructor, so keep it matched to this one.
                    Shared.MivaLin.Contracts.Model.BundledScannedItemContract bundledScannedItemContract = new Shared.MivaLin.Contracts.Model.BundledScannedItemContract(
                        item.id,
                        item.scannedBarcode?.Data,
                        barcodeTypeConverter.Convert(item.scannedBarcode?.BarcodeType ?? BarcodeType.Code128),
                        item.quantity,
                        item.weight,
                        promotionConverter.Convert(item.promotions),
                        null,
                        depositConverter.Convert(item.depositItem),
                        item.hasDeposit,
                        item.tagged,
                        item.ageRestrictionValue,
                        salePriceConverter.Convert(item.salePrice),
                        entryMethodConverter.Convert(item.entryMethod),
                        scannedItemTypeConverter.Convert(item.type),
                        null,
                        itemIdentifierConverter.Convert(item.identifiers),
                        descriptionConverter.Convert(item.description),
                        itemDataExtenderConverter.Convert(item.dataExtenders),
                        item.itemId,
                        null, //effectiveWeightSignature
                        null, //weightSignature
                        actionConverter.convert(item.actions),
                        bundleId);
                    scannedItems.Add(bundledScannedItemContract);
                }
            }

            return scannedItems;
        }
    }
}
