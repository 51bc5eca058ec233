
/*
 * Holds app-wide settings and one-time display flags as a mutable property bag that writes itself
 * to a serializer and reads itself back. Serialize and Deserialize handle the same seven values in
 * the same fixed order, so a field added to one method must go into the other at the same
 * position.
 */
namespace Shared
{
  public class ApplicationAttributes : ISerializable, IDeserializable<ApplicationAttributes>
  {
    public string serverIp { get; set; }

    public int selectedLanguage { get; set; }

    public bool didShowRatingScreenInCurrentContext { get; set; }

    public bool didChooseBagsInCurrentOrder { get; set; }

    public bool shouldSkipOrderLookup { get; set; }

    public bool isMock { get; set; }

    public bool didShowByobBanner { get; set; }

    public void Serialize(ISerializer serializer, int flags)
    {
      serializer.WriteString(serverIp);
      serializer.WriteInt(selectedLanguage);
      serializer.WriteBoolean(didShowRatingScreenInCurrentContext);
      serializer.WriteBoolean(didChooseBagsInCurrentOrder);
      serializer.WriteBoolean(shouldSkipOrderLookup);
      serializer.WriteBoolean(isMock);
      serializer.WriteBoolean(didShowByobBanner);
    }

    /// <summary>
    /// Reads by position only, with no field names or tags, so the read order alone decides which
    /// stored value lands in which property.
    /// </summary>
    public void Deserialize(IDeserializer deserializer)
    {
      serverIp = deserializer.ReadString();
      selectedLanguage = deserializer.ReadInt();
      didShowRatingScreenInCurrentContext = deserializer.ReadBoolean();
      didChooseBagsInCurrentOrder = deserializer.ReadBoolean();
      shouldSkipOrderLookup = deserializer.ReadBoolean();
      isMock = deserializer.ReadBoolean();
      didShowByobBanner = deserializer.ReadBoolean();
    }
  }
}
