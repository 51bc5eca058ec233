/*
 * Extends ScannedItem with an activation code string, and carries that code through construction
 * and binary serialization. The full constructor forwards every other argument to the base
 * constructor, then stores the code. Serialize and Deserialize wrap the base versions. The code is
 * written and read after all of the base fields, so the byte stream is the base layout followed by
 * one string. Any new field has to be added at the same position in both methods, or items that
 * were saved earlier will be read back misaligned.
 */
using System.Collections.Generic;
using com.mivalin.devices.api;
using Shared;
using Shared.MivaLin.Model;

namespace com.mivalin.android.core.sdk.MivaLin.Model
{
	/// <summary>
	/// Scanned item of an exceptional item for online distribution, with its activation code
	/// </summary>
	public class OnlineScannedItem : ScannedItem, IDeserializable<OnlineScannedItem>
	{
		public string activationCode { get; set; }

		public OnlineScannedItem()
		{
		}

		/// <summary>
		/// The base constructor takes the barcode before the item id, while this signature takes
		/// the item id first, so callers must follow this order rather than the base order.
		/// </summary>
		public OnlineScannedItem (
			long? id,
			string itemId,
			SmartBarcode scannedBarcode,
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
			List<ItemDataExtender> dataExtenders,
			string activationCode
		) : base(id, scannedBarcode, itemId, quantity, weight, promotions, rewards, depositItem, hasDeposit, tagged,
			ageRestrictionValue, salePrice, entryMethod, type, reliability, actions, description, identifiers,
			effectiveWeightSignature, weightSignature, dataExtenders)
		{
			this.activationCode = activationCode;
		}

		public override void Serialize (ISerializer serializer, int flags)
		{
			base.Serialize (serializer, flags);
			// The code is appended after the base fields, and Deserialize reads it back at that
			// same position.
			serializer.WriteString (activationCode);
		}

		public override void Deserialize (IDeserializer deserializer)
		{
			base.Deserialize (deserializer);
			// The string is read only after base.Deserialize has consumed exactly the fields that
			// base.Serialize wrote.
			activationCode = deserializer.ReadString ();
		}
	}
}
