/*
 * Holds one promotion: id, description, minimum quantity, discounted price and barcode. It writes
 * and reads those five fields in one fixed order through the serializer interfaces.
 */
using System;
using Shared.MivaLin.Model;

namespace Shared
{
	public class Promotion : ISerializable, IDeserializable<Promotion>
	{
		public String id { get; set; }
		public String description { get; set; }
		public double minimumQuantity { get; set; }
		public double discountedPrice { get; set; }
		public String barcode { get; set; }

		public Promotion ()
		{
			
		}

		public Promotion(String id, String description, double minimumQuantity, double discountedPrice, String barcode){
			this.id = id;
			this.description = description;
			this.minimumQuantity = minimumQuantity;
			this.discountedPrice = discountedPrice;
			this.barcode = barcode;
		}

		/// <summary>
		/// Strings and doubles are written in a fixed sequence. Deserialize must read them back in
		/// the same order, or every later field is misread.
		/// </summary>
		public void Serialize(ISerializer serializer, int flags){
			serializer.WriteString (id);
			serializer.WriteString (description);
			serializer.WriteDouble (minimumQuantity);
			serializer.WriteDouble (discountedPrice);
			serializer.WriteString (barcode);
		}

		public void Deserialize(IDeserializer deserializer){
			id = deserializer.ReadString ();
			description = deserializer.ReadString ();
			minimumQuantity = deserializer.ReadDouble ();
			discountedPrice = deserializer.ReadDouble ();
			barcode = deserializer.ReadString ();
		}
	}

}
