/*
 * Carries the result of validating one order: probability, success flag, guessed missing items and
 * categories, per-validator results, validation data, an optional status and a reason key. The key
 * is kept raw for serialization and for validationReadonKey, while validationReason localizes it
 * on each read. Serialize and Deserialize must keep the same field order, with a nullable status
 * encoded as an int.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Model;
using Shared.MivaLin.Model.InterventionReports.Validations;

namespace Shared
{
	public class ValidationDetails: ISerializable, IDeserializable<ValidationDetails>
	{
		private String _reason;
		
		// Fields
		public double probability { get; set; }

		public bool isSuccessfull { get; set; }

		/// <summary>
		/// This will be null if there are no mis-matched items.
		/// </summary>
		public List<GuessedItem> possibleMissingItems { get; set; }

		/// <summary>
		/// This will be null if there are no mis-matched categories.
		/// </summary>
		public List<GuessedCategory> possibleMissingCategories { get; set; }

		public List<ValidatorResult> validatorResults { get; set; }

		public List<ValidationData> validationData { get; set; }

		public ValidationStatus? status { get; set; }

		/// <summary>
		/// Returns the stored key unlocalized, which may be null, unlike validationReason, which
		/// never returns null or empty.
		/// </summary>
		public string validationReadonKey
		{
			get { return _reason; }
		}
		
		public String validationReason {
			set
			{
				this._reason = value;
			}
			
			get 
			{ 
				// A null or empty key reads as the literal "Unknown".
				if (string.IsNullOrEmpty(_reason))
				{
					return "Unknown";
				}
				
				return getFormattedReason(_reason);
			}
			
		}

		public ValidationDetails ()
		{
		}
		
		/// <summary>
		/// The reason is not a parameter, so it stays null, and validationReason reads "Unknown"
		/// until it is set or read from a stream.
		/// </summary>
		public ValidationDetails(double probability, bool isSuccessfull, List<GuessedItem> possibleMissingItems, List<GuessedCategory> possibleMissingCategories, List<ValidatorResult> validatorResults, List<ValidationData> validationData, ValidationStatus? status)
		{
			this.probability = probability;
			this.isSuccessfull = isSuccessfull;
			this.possibleMissingItems = possibleMissingItems;
			this.possibleMissingCategories = possibleMissingCategories;
			this.validatorResults = validatorResults;
			this.validationData = validationData;
			this.status = status;
		}
		
		String getFormattedReason(String reason)
		{
			return LanguageUtils.LocalizedString(reason);
		}

		public void Serialize(ISerializer serializer, int flags){
			serializer.WriteDouble (probability);
			serializer.WriteBoolean (isSuccessfull);
			serializer.WriteSerializableList (possibleMissingItems, flags);
			serializer.WriteSerializableList (possibleMissingCategories, flags);
			serializer.WriteSerializableList (validatorResults, flags);
			serializer.WriteSerializableList (validationData, flags);
			// A missing status is written as -1. Deserialize treats any negative value as no
			// status.
			serializer.WriteInt (status.HasValue ? (int)status.Value : -1);
			// The raw key is written, not the localized text, so the receiving side localizes it
			// in its own language.
			serializer.WriteString (_reason);
		}

		public void Deserialize(IDeserializer deserializer){
			probability = deserializer.ReadDouble ();
			isSuccessfull = deserializer.ReadBoolean ();
			possibleMissingItems = deserializer.ReadDeserializableList<GuessedItem> ();
			possibleMissingCategories = deserializer.ReadDeserializableList<GuessedCategory> ();
			validatorResults = deserializer.ReadDeserializableList<ValidatorResult> ();
			validationData = deserializer.ReadDeserializableList<ValidationData> ();
			// On a negative value the status property is left as it was, which is null on a
			// freshly constructed instance.
			int status = deserializer.ReadInt ();
			if (status >= 0) {
				this.status = (ValidationStatus)status;
			}
			_reason = deserializer.ReadString ();
		}
	}
}
