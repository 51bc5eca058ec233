/*
 * Holds what was learned about weight for one vsc: its samples, average weight, standard
 * deviation, and a reliability that, per the field's own comment, applies to the learning itself.
 * The fields are serialized in one fixed order.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared
{
	public class WeightSignatureDataExtender : ISerializable, IDeserializable<WeightSignatureDataExtender>
	{
		
		// Fields

		public String vsc { get; set; }

		public List<Sample> samples { get; set; }

		public double avgWeight { get; set; }

		public double stdDev { get; set; }

		// This is the reliability that this learning has FOR ITSELF
		public Reliability learnedReliability { get; set; }

		// Constructors
		public WeightSignatureDataExtender ()
		{
		}

		public WeightSignatureDataExtender(String vsc, List<Sample> samples, double avgWeight, double stdDev, Reliability learnedReliability){
			this.vsc = vsc;
			this.samples = samples;
			this.avgWeight = avgWeight;
			this.stdDev = stdDev;
			this.learnedReliability = learnedReliability;
		}

		/// <summary>
		/// Virtual, so a subclass can add fields; any override of one method must write and read
		/// its extra fields in matching order in the other.
		/// </summary>
		public virtual void Serialize(ISerializer serializer, int flags){
			serializer.WriteString (vsc);
			serializer.WriteSerializableList (samples, flags);
			serializer.WriteDouble (avgWeight);
			serializer.WriteDouble (stdDev);
			// Written with WriteEnum and read back with ReadEnum<Reliability>, so both sides must
			// share the same enum definition.
			serializer.WriteEnum (learnedReliability);
		}
		
		public virtual void Deserialize(IDeserializer deserializer){
			vsc = deserializer.ReadString ();
			samples = deserializer.ReadDeserializableList<Sample> ();
			avgWeight = deserializer.ReadDouble ();
			stdDev = deserializer.ReadDouble ();
			learnedReliability = deserializer.ReadEnum<Reliability> ();
		}
	}
}
