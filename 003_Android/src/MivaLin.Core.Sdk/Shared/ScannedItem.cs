/*
 * Models one scanned product line: its barcode and identifiers, quantities, weight, price,
 * promotions, rewards, deposit, age restriction and weight signatures, and it reports its id,
 * barcode and weight signature through the getter methods. Price, unit price and barcode are
 * computed on each read from the stored sale price, deposit and identifiers. The copy constructor
 * shares every list with the source item rather than cloning it. Serialize and Deserialize form a
 * fixed binary layout, so both must keep the same field order.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.api;
using Newtonsoft.Json;
using Shared.MivaLin.Model;

namespace Shared
{
	/// <summary>
	/// Equality rests on id, weight, quantity and scannedBarcode, and pricing reads salePrice and
	/// depositItem at call time.
	/// </summary>
	public class ScannedItem : IProductParamsProvider, ISerializable, IDeserializable<ScannedItem>
	{
		public long? id { get; set; } // id in database
		public SmartBarcode scannedBarcode { get; set; } // barcode scanned
		public string itemId { get; set; }
		public int quantity { get; set; }
		public int splittedQuantity { get; set; }
		public int adminVerificationQuantity { get; set; }
		public double weight { get; set; }
		public List<Promotion> promotions { get; set; }
		public List<PriceReductionReward> rewards { get; set; }
		public Deposit depositItem { get; set; }
		public bool hasDeposit { get; set; }
		public bool tagged { get; set; }
		public bool ageRestriction { get; set; }
		public double ageRestrictionValue { get; set; }
		public SalePrice salePrice { get; set; }
		public BarcodeEntryMethod entryMethod { get; set; }
		public ScannedItemType type { get; set; }
		public Reliability? reliability { get; set; }
		public List<SmartAction> actions { get; set; }
		public ItemDescription description { get; set; }
		public List<ItemIdentifier> identifiers { get; set; }
		public WeightSignatureDataExtender effectiveWeightSignature { get; set; }
		public WeightSignatureDataExtender weightSignature { get; set; }
		/// <summary>
		/// Only the constructors and Deserialize can replace this list, but callers can still
		/// change its contents.
		/// </summary>
		public List<ItemDataExtender> dataExtenders { get; private set; }

		public double price {
			get { return salePrice == null ? 0 : salePrice.totalPrice; }
		}

		/// <summary>
		/// Unlike price, this includes the deposit: a unit price of 2.50 with a 0.25 deposit gives
		/// 2.75. With no salePrice the result is 0 even when there is a deposit.
		/// </summary>
		public double unitPrice {
			get { return salePrice == null ? 0 : salePrice.unitPrice + depositPrice; }
		}

		private double depositPrice {
			get { return depositItem == null ? 0 : depositItem.price; }
		}

		/// <summary>
		/// Only the first element is checked, so a list whose first entry is null counts as having
		/// no promotions.
		/// </summary>
		public bool hasPromos {
			get {
				return promotions != null && promotions.Count > 0 && promotions[0] != null;
			}
		}

		public bool hasRewards {
			get {
				return rewards != null && rewards.Count > 0 && rewards[0] != null;
			}
		}

		// this is a position in a list
		public int pos { get; set; }

		/// <summary>
		/// The first identifier's code wins over the scanned data. The null-conditional operator
		/// makes this return null when there are neither identifiers nor a scannedBarcode.
		/// </summary>
		public String barcode {
			get {
				if (identifiers != null && identifiers.Count > 0) {
					return identifiers[0].code;
				}
				return scannedBarcode?.Data;
			}
		}

		public ProductType productType
		{
			get { return ProductType.Item; }
		}

		public ScannedItem()
		{
		}

		/// <summary>
		/// Copies each property by assignment, so the new item and the source share the same lists.
		/// Adding to promotions on one item shows up on the other.
		/// </summary>
		public ScannedItem(ScannedItem scannedItem)
		{
			id = scannedItem.id;
			itemId = scannedItem.itemId;
			type = scannedItem.type;
			quantity = scannedItem.quantity;
			splittedQuantity = scannedItem.splittedQuantity;
			adminVerificationQuantity = scannedItem.adminVerificationQuantity;
			weight = scannedItem.weight;
			depositItem = scannedItem.depositItem;
			hasDeposit = scannedItem.hasDeposit;
			tagged = scannedItem.tagged;
			ageRestriction = scannedItem.ageRestriction;
			ageRestrictionValue = scannedItem.ageRestrictionValue;
			reliability = scannedItem.reliability;
			pos = scannedItem.pos;
			salePrice = scannedItem.salePrice;
			promotions = scannedItem.promotions;
			rewards = scannedItem.rewards;
			scannedBarcode = scannedItem.scannedBarcode;
			entryMethod = scannedItem.entryMethod;
			actions = scannedItem.actions;
			description = scannedItem.description;
			identifiers = scannedItem.identifiers;
			effectiveWeightSignature = scannedItem.effectiveWeightSignature;
			weightSignature = scannedItem.weightSignature;
			dataExtenders = scannedItem.dataExtenders;
		}

		/// <summary>
		/// pos, splittedQuantity and adminVerificationQuantity are not parameters here and stay at
		/// 0.
		/// </summary>
		public ScannedItem (
			long? id,
			SmartBarcode scannedBarcode,
			string itemId,
			int quantity,
			double weight,
			List<Promotion> promotions,
			List<PriceReductionReward> rewards,
			Deposit depositItem,
			bool hasDeposit,
			bool tagged,
			double ageRestrictionValue,
			SalePrice salePrice,
			BarcodeEntryMethod entryMethod,
			ScannedItemType type,
			Reliability? reliability,
			List<SmartAction> actions,
			ItemDescription description,
			List<ItemIdentifier> identifiers,
			WeightSignatureDataExtender effectiveWeightSignature,
			WeightSignatureDataExtender weightSignature,
			List<ItemDataExtender> dataExtenders
		)
		{
			this.id = id;
			this.scannedBarcode = scannedBarcode;
			this.itemId = itemId;
			this.quantity = quantity;
			this.weight = weight;
			this.promotions = promotions;
			this.rewards = rewards;
			this.depositItem = depositItem;
			this.hasDeposit = hasDeposit;
			this.tagged = tagged;
			// ageRestriction is derived rather than passed in, so a value of 0 or below means the
			// item is unrestricted.
			this.ageRestriction = ageRestrictionValue > 0;
			this.ageRestrictionValue = ageRestrictionValue;
			this.salePrice = salePrice;
			this.entryMethod = entryMethod;
			this.type = type;
			this.reliability = reliability;
			this.actions = actions;
			this.description = description;
			this.identifiers = identifiers;
			this.effectiveWeightSignature = effectiveWeightSignature;
			this.weightSignature = weightSignature;
			this.dataExtenders = dataExtenders;
		}

		#region Object methods

		/// <summary>
		/// Two items with the same id, weight, quantity and barcode are equal even if their prices
		/// or promotions differ.
		/// </summary>
		public override bool Equals(Object other)
		{
			if (other != null && other is ScannedItem) {
				ScannedItem otherItem = (ScannedItem) other;
				return	this.id == otherItem.id &&
					this.weight == otherItem.weight &&
					this.quantity == otherItem.quantity &&
						this.scannedBarcode.Equals(otherItem.scannedBarcode);
			}
			return false;
		}

		/// <summary>
		/// The hash combines id and weight with XOR. Both are part of Equals, so equal items always
		/// get equal hashes. An item without an id contributes 0 for that part.
		/// </summary>
		public override int GetHashCode()
		{
			int result = (!this.id.HasValue) ? 0 : this.id.GetHashCode();
			int temp = this.weight.GetHashCode();
			result = result ^ temp;
			return result;
		}

		#endregion

		#region ISerializable implementation
		/// <summary>
		/// The write order here is the wire format, and Deserialize reads the same sequence.
		/// Inserting, removing or reordering a write without mirroring it there shifts every later
		/// field.
		/// </summary>
		public virtual void Serialize (ISerializer serializer, int flags)
		{
			// A missing id is written as -1 because the long slot cannot hold null.
			serializer.WriteLong (id.HasValue ? id.Value : -1);
			serializer.WriteSerializable (scannedBarcode, flags);
			serializer.WriteString (itemId);
			serializer.WriteInt (quantity);
			serializer.WriteDouble (weight);
			serializer.WriteSerializableList (promotions, flags);
			serializer.WriteSerializableList (rewards, flags);
			serializer.WriteSerializable (depositItem, flags);
			serializer.WriteBoolean (hasDeposit);
			serializer.WriteBoolean (tagged);
			serializer.WriteBoolean (ageRestriction);
			serializer.WriteDouble (ageRestrictionValue);
			serializer.WriteSerializable (salePrice, flags);
			serializer.WriteSerializable (entryMethod, flags);
			serializer.WriteEnum (type);
			serializer.WriteEnum (reliability);
			serializer.WriteSerializableList(actions, flags);
			serializer.WriteSerializable(description, flags);
			serializer.WriteSerializable(effectiveWeightSignature, flags);
			serializer.WriteSerializable(weightSignature, flags);
			serializer.WriteSerializableList(dataExtenders, flags);
			serializer.WriteSerializableList(identifiers, flags);
			serializer.WriteInt (pos);
			serializer.WriteInt (splittedQuantity);
			serializer.WriteInt (adminVerificationQuantity);
		}

		/// <summary>
		/// Reads fields in exactly the order Serialize wrote them.
		/// </summary>
		public virtual void Deserialize (IDeserializer deserializer)
		{
			var identity = deserializer.ReadLong ();
			// Any negative value, not just -1, leaves id unchanged, so a fresh instance keeps a
			// null id.
			if (identity >= 0)
				id = identity;
			scannedBarcode = deserializer.ReadDeserializable<SmartBarcode> ();
			itemId = deserializer.ReadString ();
			quantity = deserializer.ReadInt ();
			weight = deserializer.ReadDouble ();
			promotions= deserializer.ReadDeserializableList<Promotion> ();
			rewards = deserializer.ReadDeserializableList<PriceReductionReward> ();
			depositItem = deserializer.ReadDeserializable<Deposit> ();
			hasDeposit = deserializer.ReadBoolean ();
			tagged = deserializer.ReadBoolean ();
			ageRestriction = deserializer.ReadBoolean ();
			ageRestrictionValue = deserializer.ReadDouble ();
			salePrice = deserializer.ReadDeserializable<SalePrice> ();
			entryMethod = deserializer.ReadDeserializable<BarcodeEntryMethod> ();
			type = deserializer.ReadEnum<ScannedItemType> ();
			// reliability was written as a nullable enum and is read back through the non-nullable
			// Reliability type.
			reliability = deserializer.ReadEnum<Reliability> ();
			actions = deserializer.ReadDeserializableList<SmartAction> ();
			description = deserializer.ReadDeserializable<ItemDescription> ();
			effectiveWeightSignature = deserializer.ReadDeserializable<WeightSignatureDataExtender> ();
			weightSignature = deserializer.ReadDeserializable<WeightSignatureDataExtender>();
			dataExtenders = deserializer.ReadDeserializableList<ItemDataExtender> ();
			identifiers = deserializer.ReadDeserializableList<ItemIdentifier> ();
			// These three ints come last in the layout, after identifiers.
			pos = deserializer.ReadInt ();
			splittedQuantity = deserializer.ReadInt ();
			adminVerificationQuantity = deserializer.ReadInt ();
		}
		#endregion

		public override string ToString()
		{
			// The weightSignature label prints effectiveWeightSignature, and the raw
			// weightSignature is not shown.
			return string.Format("id: {0} - type: {1} - quantity: {2} - scannedBarcode: {3} - weight: {4} - hasDeposit: {5} " +
				"- tagged: {6} - ageRestriction: {7} - ageRestrictionValue: {8} - reliability: {9}" +
				" - actions : {10} - description : {11}" +
				"- weightSignature: {12}",
				id, type, quantity, scannedBarcode, weight, hasDeposit,
				tagged, ageRestriction, ageRestrictionValue, reliability,
				actions, description,
				effectiveWeightSignature);
		}

		public string getId ()
		{
			return this.itemId;
		}

		/// <summary>
		/// Same precedence as the barcode property, but scannedBarcode is dereferenced directly, so
		/// it must be non-null whenever there are no identifiers.
		/// </summary>
		public string getBarcode ()
		{
			if (this.identifiers != null && this.identifiers.Count > 0) {
				return this.identifiers[0].code;
			}
			return this.scannedBarcode.Data;
		}

		/// <summary>
		/// Always returns the physically scanned data and ignores identifiers.
		/// </summary>
		public string getScannedBarcode ()
		{
			return this.scannedBarcode.Data;
		}

		public String getIconName ()
		{
			return null;
		}

		/// <summary>
		/// Prefers the effective signature and falls back to the plain one, returning null only
		/// when both are unset.
		/// </summary>
		public WeightSignatureDataExtender getWeightSignature()
		{
			return effectiveWeightSignature != null ? effectiveWeightSignature : weightSignature;
		}
	}
}
