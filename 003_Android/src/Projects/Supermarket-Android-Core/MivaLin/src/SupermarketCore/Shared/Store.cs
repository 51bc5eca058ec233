/*
 * Models a store with its identity and contact fields, configuration, payment connectivity and
 * options, ordering state, Wi-Fi name and currency. Equality and hashing use only id. Serialize
 * and Deserialize move all eleven properties through the project's serializer in one matching
 * order.
 */
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared {
    public class Store : ISerializable, IDeserializable<Store> {
        public long id { get; set; }

        public string code { get; set; }

        public string name { get; set; }

        public string address { get; set; }

        public string managerName { get; set; }

        public SmartBUConfiguration configuration { get; set; }

        public MobilePaymentConnectivityDetails connectivityDetails { get; set; }

        public List<PaymentOption> paymentOptions { get; set; }

        public bool isOrderingInactive { get; set; }

        public string wifiName { get; set; }

        public Currency supportedCurrency { get; set; }

        public Store() {
        }

        /// <summary>
        /// The paymentConnectivityDetails argument is stored in the connectivityDetails property.
        /// </summary>
        public Store(long id,
            string code,
            string name,
            string address,
            string managerName,
            SmartBUConfiguration configuration,
            MobilePaymentConnectivityDetails paymentConnectivityDetails,
            List<PaymentOption> paymentOptions,
            bool isOrderingInactive,
            string wifiName,
            Currency supportedCurrency) {
            this.id = id;
            this.code = code;
            this.name = name;
            this.address = address;
            this.managerName = managerName;
            this.configuration = configuration;
            connectivityDetails = paymentConnectivityDetails;
            this.paymentOptions = paymentOptions;
            this.isOrderingInactive = isOrderingInactive;
            this.wifiName = wifiName;
            this.supportedCurrency = supportedCurrency;
        }

        /// <summary>
        /// Two stores are equal when their ids match, whatever their other fields hold: two stores
        /// with id 7 but different names compare equal. Anything that is not a Store, null
        /// included, is unequal.
        /// </summary>
        public override bool Equals(object obj) {
            if (!(obj is Store)) {
                return false;
            }

            var store = obj as Store;
            return store != null && id == store.id;
        }

        /// <summary>
        /// Hashes id alone to stay consistent with Equals, so equal stores always produce the same
        /// hash code.
        /// </summary>
        public override int GetHashCode() {
            return id.GetHashCode();
        }

        #region [SERIALIZE]
        /// <summary>
        /// The order matters: Deserialize reads the same eleven values in this sequence, with
        /// configuration, connectivity details and currency as nested objects and payment options
        /// as a list.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags) {
            serializer.WriteLong(id);
            serializer.WriteString(code);
            serializer.WriteString(name);
            serializer.WriteString(address);
            serializer.WriteString(managerName);
            serializer.WriteSerializable(configuration, flags);
            serializer.WriteSerializable(connectivityDetails, flags);
            serializer.WriteSerializableList(paymentOptions, flags);
            serializer.WriteBoolean(isOrderingInactive);
            serializer.WriteString(wifiName);
            serializer.WriteSerializable(supportedCurrency, flags);
        }

        public void Deserialize(IDeserializer deserializer) {
            id = deserializer.ReadLong();
            code = deserializer.ReadString();
            name = deserializer.ReadString();
            address = deserializer.ReadString();
            managerName = deserializer.ReadString();
            configuration = deserializer.ReadDeserializable<SmartBUConfiguration>();
            connectivityDetails = deserializer.ReadDeserializable<MobilePaymentConnectivityDetails>();
            paymentOptions = deserializer.ReadDeserializableList<PaymentOption>();
            isOrderingInactive = deserializer.ReadBoolean();
            wifiName = deserializer.ReadString();
            supportedCurrency = deserializer.ReadDeserializable<Currency>();
        }
        #endregion
    }
}
