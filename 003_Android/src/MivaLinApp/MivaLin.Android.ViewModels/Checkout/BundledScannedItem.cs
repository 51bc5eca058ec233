/*
 * Scanned item that groups other scanned items under a bundle id. It extends ScannedItem with the
 * id and a child list, and writes both after the base serialized form, so a bundle round-trips
 * together with its children.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.api;
using Shared.MivaLin.Model;

namespace Shared
{
    public class BundledScannedItem : ScannedItem
    {
        public long bundleId
        {
			get;set;
        }
        /// <summary>
        /// The full constructor creates this empty; the parameterless constructor leaves it null
        /// until addScannedItem or Deserialize sets it.
        /// </summary>
        public List<ScannedItem> scannedItems
        {
			get; set;
        }
        public BundledScannedItem() { }

        // ScannedItem constructor
        public BundledScannedItem(long? id, SmartBarcode scannedBarcode, String itemId, int quantity, double weight,
                                    List<Promotion> promotions, List<PriceReductionReward> rewards,
                                    Deposit depositItem, Boolean hasDeposit, Boolean tagged, double ageRestrictionValue,
                                    SalePrice salePrice, BarcodeEntryMethod entryMethod, ScannedItemType type, Reliability? reliability, List<SmartAction> actions, ItemDescription description, List<ItemIdentifier> identifiers,
                                    WeightSignatureDataExtender effectiveWeightSignature, 
                                    WeightSignatureDataExtender weightSignature,
                                    List<ItemDataExtender> dataExtenders, long bundleId)
            : base(id, scannedBarcode, itemId, quantity, weight, promotions, rewards, depositItem, hasDeposit, tagged, ageRestrictionValue, salePrice, entryMethod, type, reliability, actions, description, identifiers, effectiveWeightSignature, weightSignature,  dataExtenders)
        {
            this.bundleId = bundleId;
            this.scannedItems = new List<ScannedItem>();
        }

        /// <summary>
        /// Ignores null items and creates the list when it is missing, so callers need not check
        /// either case.
        /// </summary>
        public void addScannedItem(ScannedItem scannedItem)
        {
            if(scannedItem == null)
            {
                return;
            }

            if(scannedItems == null)
            {
                scannedItems = new List<ScannedItem>();
            }

            this.scannedItems.Add(scannedItem);

        }

		/// <summary>
		/// Writes the base fields first, then bundleId, then the children; Deserialize reads in
		/// this same order, so a change on one side must be mirrored on the other.
		/// </summary>
		public override void Serialize(ISerializer serializer, int flags)
		{
			base.Serialize(serializer, flags);
			serializer.WriteLong(this.bundleId);
			// Each child is written with the same flags as the bundle.
			serializer.WriteSerializableList(this.scannedItems, flags);
		}

		public override void Deserialize(IDeserializer deserializer)
		{
			base.Deserialize(deserializer);
			this.bundleId = deserializer.ReadLong();
			this.scannedItems = deserializer.ReadDeserializableList<ScannedItem>();
        }
    }
}
