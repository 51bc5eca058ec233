/*
 * Holds a shopper's identity, trust and status fields. Their setters are private, so values come
 * only from the full constructor or from Deserialize. Serialize writes the fields, and Deserialize
 * reads them, in the same fixed order: id, name, customerId, data extenders, EULA, trust label,
 * trust score, then the blocked, paid-transaction and anonymous flags. Reordering, adding or
 * removing a field in one method without the other shifts every later read and corrupts the
 * object.
 */
using System.Collections.Generic;

namespace Shared
{
  public class Shopper : ISerializable, IDeserializable<Shopper>
  {
    public long id { get; private set; }

    public string name { get; private set; }

    public string customerId { get; private set; }

    public List<ShopperDataExtender> dataExtenders { get; private set; }

    public string approvedEula { get; private set; }

    public TrustLabel trustLabel { get; private set; }

    public double trustLevelScore { get; private set; }

    public bool blocked { get; private set; }

    public bool hasPaidTransaction { get; private set; }

    public bool isAnonymous { get; private set; }

    /// <summary>
    /// The empty constructor lets a deserializer create a blank instance and then fill it through
    /// Deserialize.
    /// </summary>
    public Shopper() {}

    public Shopper(
      long id,
      string name,
      string customerId,
      List<ShopperDataExtender> dataExtenders,
      string approvedEula,
      TrustLabel trustLabel,
      double trustLevelScore,
      bool blocked,
      bool hasPaidTransaction,
      bool isAnonymous
    ) {
      this.id = id;
      this.name = name;
      this.customerId = customerId;
      this.dataExtenders = dataExtenders;
      this.approvedEula = approvedEula;
      this.trustLabel = trustLabel;
      this.trustLevelScore = trustLevelScore;
      this.blocked = blocked;
      this.hasPaidTransaction = hasPaidTransaction;
      this.isAnonymous = isAnonymous;
    }

    /// <summary>
    /// The flags are passed only to the data-extender list, which serializes each extender with
    /// them. The scalar fields ignore the flags.
    /// </summary>
    public void Serialize(ISerializer serializer, int flags)
    {
      serializer.WriteLong(id);
      serializer.WriteString(name);
      serializer.WriteString(customerId);
      // The extender list is written in the middle of the stream, so Deserialize must read it at
      // the same position, after customerId.
      serializer.WriteSerializableList(dataExtenders, flags);
      serializer.WriteString(approvedEula);
      serializer.WriteEnum(trustLabel);
      serializer.WriteDouble(trustLevelScore);
      serializer.WriteBoolean(blocked);
      serializer.WriteBoolean(hasPaidTransaction);
      serializer.WriteBoolean(isAnonymous);
    }

    /// <summary>
    /// Each read assigns the next value in the stream, so this order must match Serialize exactly.
    /// </summary>
    public void Deserialize(IDeserializer deserializer)
    {
      id = deserializer.ReadLong();
      name = deserializer.ReadString();
      customerId = deserializer.ReadString();
      dataExtenders = deserializer.ReadDeserializableList<ShopperDataExtender>();
      approvedEula = deserializer.ReadString();
      // The trust label is read as an enum, matching the WriteEnum call in Serialize.
      trustLabel = deserializer.ReadEnum<TrustLabel>();
      trustLevelScore = deserializer.ReadDouble();
      blocked = deserializer.ReadBoolean();
      hasPaidTransaction = deserializer.ReadBoolean();
      isAnonymous = deserializer.ReadBoolean();
    }
  }
}
