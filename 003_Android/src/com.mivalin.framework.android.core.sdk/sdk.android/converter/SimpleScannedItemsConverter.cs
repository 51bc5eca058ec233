/*
 * Produces the reduced outbound form of scanned items. The result is a SimpleBundleContainer of
 * simple item contracts; each bundle adds a BundleContract plus simple member contracts carrying
 * the bundle id. Each item is routed by runtime type: bundles expand through convert, online items
 * go to an OnlineSimpleScannedItemConverter made for that call, and the rest use the single-item
 * Convert. Conversion runs only from client to contract. The helper converters made in the
 * constructor are reused for every item.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.api;

namespace Shared.MivaLin.Contracts.Converters
{
    public class SimpleScannedItemsConverter
    {
        protected BarcodeEntryMethodConverter entryMethodConverter;
        protected ScannedItemTypeConverter scannedItemTypeConverter;
        protected SalePriceConverter salePriceConverter;
        protected ActionConverter actionConverter;
        protected ItemDescriptionConverter itemDescriptionConverter;

        public SimpleScannedItemsConverter()
        {
            this.entryMethodConverter = new BarcodeEntryMethodConverter();
            this.scannedItemTypeConverter = new ScannedItemTypeConverter();
            this.salePriceConverter = new SalePriceConverter();
            this.actionConverter = new ActionConverter();
            this.itemDescriptionConverter = new ItemDescriptionConverter();
        }

        public Shared.MivaLin.Contracts.Model.SimpleBundleContainer Convert(List<ScannedItem> scannedItems)
        {
            if (scannedItems == null)
            {
                return null;
            }

            // Created on each call and used only for OnlineScannedItem entries.
            OnlineSimpleScannedItemConverter onlineSSIConverter = new OnlineSimpleScannedItemConverter();
            Shared.MivaLin.Contracts.Model.SimpleBundleContainer simpleBundleContainer = new Shared.MivaLin.Contracts.Model.SimpleBundleContainer();

            foreach (ScannedItem scannedItem in scannedItems)
            {
                // The bundle test must come first, since a BundledScannedItem is also a
                // ScannedItem and would otherwise be flattened into one simple contract without
                // its members.
                if (scannedItem is BundledScannedItem)
                {
                    Shared.MivaLin.Contracts.Model.SimpleBundleContainer simpleBundleContainerValue = convert(scannedItem as BundledScannedItem);
                    // convert returns null only for a null bundle, so this check cannot skip a
                    // real bundle.
                    if (simpleBundleContainerValue != null)
                    {
                        simpleBundleContainer.add(simpleBundleContainerValue);
                    }
                }
                else
                { 
                    Shared.MivaLin.Contracts.Model.SimpleScannedItemContract simpleScannedItemContract;
                    if (scannedItem is com.mivalin.android.core.sdk.MivaLin.Model.OnlineScannedItem)
                    {
                        simpleScannedItemContract = onlineSSIConverter.Convert(scannedItem as com.mivalin.android.core.sdk.MivaLin.Model.OnlineScannedItem);
                    } else {
                        simpleScannedItemContract = Convert(scannedItem);
                    }
                    
                    // This result is added without a null check. A null list entry fails both type
                    // tests, Convert returns null for it, and that null is passed to add.
                    simpleBundleContainer.add(simpleScannedItemContract);
                }
            }

            return simpleBundleContainer;
        }

        /// <summary>
        /// Keeps only barcode data and type, quantity, entry method, item type, price, actions and
        /// weight. The barcode type is passed as is, without BarcodeTypeConverter, and
        /// scannedBarcode must be set.
        /// </summary>
        public Shared.MivaLin.Contracts.Model.SimpleScannedItemContract Convert(ScannedItem scannedItem)
        {
            if (scannedItem == null)
            {
                return null;
            }

            return new Shared.MivaLin.Contracts.Model.SimpleScannedItemContract(
                scannedItem.scannedBarcode.Data,
                scannedItem.scannedBarcode.BarcodeType,
                scannedItem.quantity,
                entryMethodConverter.Convert(scannedItem.entryMethod),
                scannedItemTypeConverter.Convert(scannedItem.type),
                salePriceConverter.Convert(scannedItem.salePrice),
                actionConverter.convert(scannedItem.actions),
                scannedItem.weight);
        }

        /// <summary>
        /// The bundle contract is added before its members. Each member is converted with the
        /// bundle's id, and null members are skipped. A bundle without members still yields a
        /// container holding just the BundleContract.
        /// </summary>
        public Shared.MivaLin.Contracts.Model.SimpleBundleContainer convert(BundledScannedItem bundledScannedItem)
        {
            if (bundledScannedItem == null)
            {
                return null;
            }

            Shared.MivaLin.Contracts.Model.SimpleBundleContainer bundleContainer = new Shared.MivaLin.Contracts.Model.SimpleBundleContainer();

            Shared.MivaLin.Contracts.Model.BundleContract bundleContract = new Shared.MivaLin.Contracts.Model.BundleContract(
               bundledScannedItem.scannedBarcode?.Data,
               bundledScannedItem.bundleId,
               bundledScannedItem.weight,
               bundledScannedItem.price,
               bundledScannedItem.description?.longValue);
            bundleContainer.add(bundleContract);

            if (bundledScannedItem.scannedItems != null
                && bundledScannedItem.scannedItems.Count > 0)
            {
                foreach (ScannedItem item in bundledScannedItem.scannedItems)
                {
                    Shared.MivaLin.Contracts.Model.SimpleBundledScannedItemContract simpleBundledScannedItemContract = Convert(item, bundledScannedItem.bundleId);
                    if (simpleBundledScannedItemContract != null)
                    {
                        bundleContainer.add(simpleBundledScannedItemContract);
                    }
                }
            }

            return bundleContainer;
        }

        /// <summary>
        /// Like the single-item Convert, but it also carries the bundle id, item id and converted
        /// description. Arguments are positional and follow the SimpleBundledScannedItemContract
        /// constructor, with bundleId first.
        /// </summary>
        public Shared.MivaLin.Contracts.Model.SimpleBundledScannedItemContract Convert(ScannedItem scannedItem, long bundleId)
        {
            if (scannedItem == null)
            {
                return null;
            }

            return new Shared.MivaLin.Contracts.Model.SimpleBundledScannedItemContract(
                bundleId,
                scannedItem.scannedBarcode.Data,
                scannedItem.scannedBarcode.BarcodeType,
                scannedItem.quantity,
                entryMethodConverter.Convert(scannedItem.entryMethod),
                scannedItemTypeConverter.Convert(scannedItem.type),
                scannedItem.itemId,
                itemDescriptionConverter.Convert(scannedItem.description),
                salePriceConverter.Convert(scannedItem.salePrice),
                actionConverter.convert(scannedItem.actions),
                scannedItem.weight);
        }
    }
}
