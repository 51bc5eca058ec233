/*
 * Pairs a reduction amount with the promotion and scanned items it came from, and writes and reads
 * all three through the serializer interfaces in one fixed order.
 */
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared
{
	public class PriceReductionReward: ISerializable, IDeserializable<PriceReductionReward>
	{
		
		// Fields

		public double reductionPrice { get; set; }

		public Promotion relatedPormotion { get; set; }

		public List<ScannedItem> relatedItems { get; set; }

		// Constructors
		public PriceReductionReward ()
		{
		}

		public PriceReductionReward(double reductionPrice, Promotion relatedPormotion, List<ScannedItem> relatedItems){
			this.reductionPrice = reductionPrice;
			this.relatedPormotion = relatedPormotion;
			this.relatedItems = relatedItems;
		}

		/// <summary>
		/// The order double, promotion, item list must match Deserialize exactly; changing one side
		/// alone shifts every later read and corrupts the rest of the stream.
		/// </summary>
		public void Serialize(ISerializer serializer, int flags){
			serializer.WriteDouble (reductionPrice);
			serializer.WriteSerializable (relatedPormotion, flags);
			serializer.WriteSerializableList (relatedItems, flags);
		}

		public void Deserialize(IDeserializer deserializer){
			reductionPrice = deserializer.ReadDouble ();
			relatedPormotion = deserializer.ReadDeserializable<Promotion> ();
			relatedItems = deserializer.ReadDeserializableList<ScannedItem> ();
		}
	}

}
