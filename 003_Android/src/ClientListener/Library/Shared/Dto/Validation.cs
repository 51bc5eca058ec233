using System;
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared
{
	public class Validation: ISerializable, IDeserializable<Validation>
	{
		/// <summary>
		/// Details of all the validations done on the order
		/// </summary>
		public ValidationDetails[] details { get; set; }

		/// <summary>
		/// Details of last validation made
		/// </summary>
		public ValidationDetails lastValidation { get; set; }

		/// <summary>
		/// The number of validations that were performed on current order.
		/// </summary>
		public int numberOfValidations { get; set; }

		/// <summary>
		/// Action taken to overcome the validation process
		/// </summary>
		public SmartAction validationOverride { get; set; }

		public Validation ()
		{
		}

		public Validation(ValidationDetails[] details, ValidationDetails lastValidation, int numberOfValidations, SmartAction validationOverride)
		{
			this.details = details;
			this.lastValidation = lastValidation;
			this.numberOfValidations = numberOfValidations;
			this.validationOverride = validationOverride;
		}

		public void Serialize(ISerializer serializer, int flags){
			serializer.WriteSerializableArray (details, flags);
			serializer.WriteSerializable (lastValidation, flags);
			serializer.WriteInt (numberOfValidations);
			serializer.WriteSerializable (validationOverride, flags);
		}

		public void Deserialize(IDeserializer deserializer){
			details = deserializer.ReadDeserializableArray<ValidationDetails> ();
			lastValidation = deserializer.ReadDeserializable<ValidationDetails> ();
			numberOfValidations = deserializer.ReadInt ();
			validationOverride = deserializer.ReadDeserializable<SmartAction> ();
		}
	}
}
