/*
 * Describes a language by code, optional additional code, name and local name. It is serialized as
 * four strings in the order code, name, local name, additional code. Two languages are equal when
 * their codes match, or when this one's additional code equals the other's code.
 */
using System;
using System.Runtime.Serialization;

namespace Shared
{
	public class Language : ISerializable, IDeserializable<Language>
	{
		public string code { get; private set; }
		public string additionalCode { get; private set; }
		public string name { get; private set; }
		public string localName { get; private set; }

		public Language()
		{
		}

		/// <summary>
		/// Unlike the serialized order, additionalCode comes last here and defaults to null.
		/// </summary>
		public Language(string code, string name, string localName, string additionalCode = null)
		{
			this.code = code;
			this.name = name;
			this.localName = localName;
			this.additionalCode = additionalCode;
		}

		public void Serialize(ISerializer serializer, int flags)
		{
			serializer.WriteString(code);
			serializer.WriteString(name);
			serializer.WriteString(localName);
			serializer.WriteString(additionalCode);
		}

		public void Deserialize(IDeserializer deserializer)
		{
			code = deserializer.ReadString();
			name = deserializer.ReadString();
			localName = deserializer.ReadString();
			additionalCode = deserializer.ReadString();
		}

		public override bool Equals(object obj)
		{
			if (!(obj is Language)) {
				return false;
			}
			Language other = obj as Language;
			if (code.Equals(other.code)) {
				return true;
			}
			// Example: this {code A, additional B} equals other {code B}, but the other equals
			// this only if its own additional code is A.
			if (additionalCode?.Equals(other.code) == true) {
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return code.GetHashCode();
		}
	}
}
