/*
 * Carries four connection settings: host, port, user name and password. The full constructor or
 * Deserialize sets them together, and other classes can only read them.
 */
namespace Shared
{
    /// <summary>
    /// Contains the pub/sub configuration (i.e exchange queue, port, connection...)
    /// </summary>
    public class PubSubConfiguration : ISerializable, IDeserializable<PubSubConfiguration>
    {
        #region public properties
        public string host { get; private set; }
        public int port { get; private set; }
        public string userName { get; private set; }
        public string password { get; private set; }
        #endregion public properties

        #region constructor
        public PubSubConfiguration()
        {

        }

        public PubSubConfiguration(string host, int port, string userName, string password)
        {
            this.host = host;
            this.port = port;
            this.userName = userName;
            this.password = password;
        }
        #endregion constructor

        #region IMarshal Implementation

        /// <summary>
        /// Method to serialize this object
        /// </summary>
        /// <param name="serializer">an IMarshaler object used to serialize</param>
        public void Serialize(ISerializer serializer, int flags)
        {
            // Written as string, int, string, string. Deserialize reads the same sequence, so the
            // two methods must change together.
            serializer.WriteString(this.host);
            serializer.WriteInt(this.port);
            serializer.WriteString(this.userName);
            serializer.WriteString(this.password);
        }

        /// <summary>
        /// Deserialize method 
        /// </summary>
        /// <param name="deserializer">IDeserializer containing the data to deserialize</param>
        public void Deserialize(IDeserializer deserializer)
        {
            this.host = deserializer.ReadString();
            this.port = deserializer.ReadInt();
            this.userName = deserializer.ReadString();
            this.password = deserializer.ReadString();
        }

        public override string ToString()
        {
            // The password is left out of this text; only host, port and user name are printed.
            return $"{this.GetType().Name} - host: {host}, port: {port}, userName: {userName}";
        }
        #endregion IMarshal Implementation
    }
}
