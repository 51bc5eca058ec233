/*
 * Holds a currency's code, symbol and name. They are set only by the constructor or by
 * Deserialize, which reads the three strings in the order Serialize writes them.
 */
namespace Shared
{
	public class Currency : ISerializable, IDeserializable<Currency>
	{
		public string code { get; private set; }
		public string symbol { get; private set; }
		public string name { get; private set; }

		/// <summary>
		/// Leaves all three values null until Deserialize runs.
		/// </summary>
		public Currency()
		{
		}

		public Currency(string code, string symbol, string name)
		{
			this.code = code;
			this.symbol = symbol;
			this.name = name;
		}

		public void Serialize(ISerializer serializer, int flags)
		{
			serializer.WriteString(code);
			serializer.WriteString(symbol);
			serializer.WriteString(name);
		}

		public void Deserialize(IDeserializer deserializer)
		{
			code = deserializer.ReadString();
			symbol = deserializer.ReadString();
			name = deserializer.ReadString();
		}
	}
}
