/*
 * Holds a count of in-process orders and writes or reads it as a single int through the project's
 * serializer interfaces.
 */
namespace Shared {
    public class OrderCounter : ISerializable, IDeserializable<OrderCounter>  {
        public int inProcess { get; set; }

        public OrderCounter() {
        }

        public OrderCounter(int inProcess) {
            this.inProcess = inProcess;
        }

        #region [SERIALIZE]
        public void Serialize(ISerializer serializer, int flags) {
            serializer.WriteInt(inProcess);
        }

        public void Deserialize(IDeserializer deserializer) {
            inProcess = deserializer.ReadInt();
        }
        #endregion
    }
}
