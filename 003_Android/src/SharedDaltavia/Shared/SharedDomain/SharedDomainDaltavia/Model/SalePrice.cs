/*
 * A sale line's price breakdown that can be written to and read back from the app's serializer.
 * totalPrice stores the raw value but returns it rounded to two decimals, and totalPriceString is
 * built from that rounded value. Serialize and Deserialize must keep the same field order.
 */
using System;

namespace Shared
{
	public class SalePrice : ISerializable, IDeserializable<SalePrice>
	{
		private double _price;

		public double unitPrice { get; set; }
		
		public double grossPrice { get; set; }
		
		public bool priceOverriden { get; set; }

		public double quantityPrice { get; set; }

		public double depositPrice { get; set; }
		
		public double taxPrice { get; set; }
		
		public double reward { get; set; }
		
		/// <summary>
		/// Only the full constructor or Deserialize can set this.
		/// </summary>
		public double unitGrossPrice {get; private set; }

		public double totalPrice
		{
			get
			{
				// Example: a stored 3.14159 is returned as 3.14.
				return Math.Round(_price, 2);
			}
			set
			{
				_price = value;
			}
		}

		public string totalPriceString
		{
			get
			{
                return totalPrice + "";
			}
		}

		public SalePrice()
		{

		}

		public SalePrice(double unitPrice, double grossPrice, double totalPrice, bool priceOverriden,  double quantityPrice, double depositPrice, double taxPrice, double reward, double unitGrossPrice)
		{
			this.unitPrice = unitPrice;
			this.grossPrice = grossPrice;
			this.totalPrice = totalPrice;
			this.priceOverriden = priceOverriden;
			this.quantityPrice = quantityPrice;
            this.depositPrice = depositPrice;
            this.taxPrice = taxPrice;
			this.reward = reward;
			this.unitGrossPrice = unitGrossPrice;
		}

		public void Serialize(ISerializer serializer, int flags)
		{
			serializer.WriteDouble(unitPrice);
			serializer.WriteDouble(grossPrice);
			serializer.WriteBoolean(priceOverriden);
			// Writes the unrounded backing value, so a round trip keeps full precision rather than
			// the two-decimal getter value.
			serializer.WriteDouble(_price);
			serializer.WriteDouble(quantityPrice);
			serializer.WriteDouble(depositPrice);
			serializer.WriteDouble(taxPrice);
			serializer.WriteDouble(reward);
			serializer.WriteDouble(unitGrossPrice);
		}

		public void Deserialize(IDeserializer deserializer)
		{
			unitPrice = deserializer.ReadDouble();
			grossPrice = deserializer.ReadDouble();
			priceOverriden = deserializer.ReadBoolean();
			// Mirrors the Serialize order; this setter fills the raw backing field.
			totalPrice = deserializer.ReadDouble();
			quantityPrice = deserializer.ReadDouble();
			depositPrice = deserializer.ReadDouble();
			taxPrice = deserializer.ReadDouble();
			reward = deserializer.ReadDouble();
			unitGrossPrice = deserializer.ReadDouble();
		}
	}
}
