/*
 * Pairs a Store with its OrderCounter and serializes both as nested objects, store first, in the
 * order Deserialize reads them back.
 */
namespace Shared {
    public class StoreActivity : ISerializable, IDeserializable<StoreActivity>  {
        public Store store { get; set; }
        public OrderCounter orderCounter { get; set; }

        public StoreActivity() {
        }

        public StoreActivity(Store store, OrderCounter orderCounter) {
            this.store = store;
            this.orderCounter = orderCounter;
        }

        #region [SERIALIZE]
        /// <summary>
        /// Each nested object is written with the same flags that were passed in here.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags) {
            serializer.WriteSerializable(store, flags);
            serializer.WriteSerializable(orderCounter, flags);
        }

        public void Deserialize(IDeserializer deserializer) {
            store = deserializer.ReadDeserializable<Store>();
            orderCounter = deserializer.ReadDeserializable<OrderCounter>();
        }
        #endregion
    }
}
