
/*
 * A legacy user record that serializes its fields to a flat stream. Deserialize must read them in
 * exactly the order Serialize writes them: id, name, uuid, app version, trust level, then member.
 */
namespace Shared
{
    [System.Obsolete("AppUser is deprecated, please use Device / Shopper instead. [3.13.0]")]
    public class AppUser : ISerializable, IDeserializable<AppUser>
    {
        public long id { get; private set; }
        public string name { get; private set; }
        public string uuid { get; set; }
        public string appVersion { get; private set; }
        public int trustLevel { get; private set; }
        public Member member { get; set; }

        /// <summary>
        /// The parameterless constructor allows an empty instance to be created and then filled by
        /// Deserialize.
        /// </summary>
        public AppUser()
        {            
        }

        public AppUser(long id, string name, string uuid, string appVersion, int trustLevel, Member member)
        {
            this.id = id;
            this.name = name;
            this.uuid = uuid;
            this.appVersion = appVersion;
            this.trustLevel = trustLevel;
            this.member = member;
        }        

        /// <summary>
        /// The field order here must match Deserialize. Any reordered or added write shifts every
        /// later read.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteLong(id);
            serializer.WriteString(name);
            serializer.WriteString(uuid);
            serializer.WriteString(appVersion);
            serializer.WriteInt(trustLevel);
            // The member is written as a nested serializable and passes the flags on.
            serializer.WriteSerializable(member, flags);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            id = deserializer.ReadLong();
            name = deserializer.ReadString();
            uuid = deserializer.ReadString();
            appVersion = deserializer.ReadString();
            trustLevel = deserializer.ReadInt();
            member = deserializer.ReadDeserializable<Member>();

        }

        /// <summary>
        /// The member is left out of this text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - id: {1}, name: {2}, uuid: {3}, appVersion: {4}, trustLevel: {5}", GetType().Name, id, name, uuid, appVersion, trustLevel);
        }
    }
}
