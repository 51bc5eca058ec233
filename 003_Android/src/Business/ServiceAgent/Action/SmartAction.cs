/*
 * Serializable record of an action made of its name, a reason text and the user; the values are
 * set only by the constructor or Deserialize.
 */
namespace Shared
{
    public class SmartAction : ISerializable, IDeserializable<SmartAction>
    {
        public ActionName name { get; private set; }
        public string reason { get; private set; }
        public User user { get; private set; }

        public SmartAction()
        {
        }

        public SmartAction(ActionName name, string reason, User user)
        {
            this.name = name;
            this.reason = reason;
            this.user = user;
        }

        /// <summary>
        /// Written as enum, string, then nested user; Deserialize reads that same sequence, so the
        /// two must change together.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteEnum(name);
            serializer.WriteString(reason);
            serializer.WriteSerializable(user, flags);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            name = deserializer.ReadEnum<ActionName>();
            reason = deserializer.ReadString();
            user = deserializer.ReadDeserializable<User>();
        }
    }
}
