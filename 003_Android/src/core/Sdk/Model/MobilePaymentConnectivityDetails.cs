/*
 * Holds connection settings for mobile payment, including the hmacKey and payment URLs, and
 * serializes all eight fields in declaration order. No value is checked on construction or on
 * read.
 */
namespace Shared.MivaLin.Model
{
    public class MobilePaymentConnectivityDetails : ISerializable, IDeserializable<MobilePaymentConnectivityDetails>
    {
        public long id { get; set; }
        public string site { get; set; }
        public string rang { get; set; }
        public string merchantId { get; set; }
        public string hmacKey { get; set; }
        public string dddSecureUrl { get; set; }
        public string paymentUrl { get; set; }
        public double minAmountFor3DS { get; set; }

        public MobilePaymentConnectivityDetails()
        {
        }

        /// <summary>
        /// id is not a parameter, so it stays 0 until it is set or deserialized.
        /// </summary>
        public MobilePaymentConnectivityDetails(string site, string rang, string merchantId, string hmacKey, string dddSecureUrl, string paymentUrl, double minAmountFor3DS)
        {
            this.site = site;
            this.rang = rang;
            this.merchantId = merchantId;
            this.hmacKey = hmacKey;
            this.dddSecureUrl = dddSecureUrl;
            this.paymentUrl = paymentUrl;
            this.minAmountFor3DS = minAmountFor3DS;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            // Written as a long, six strings, then a double; Deserialize must read the same
            // sequence.
            serializer.WriteLong(id);
            serializer.WriteString(site);
            serializer.WriteString(rang);
            serializer.WriteString(merchantId);
            serializer.WriteString(hmacKey);
            serializer.WriteString(dddSecureUrl);
            serializer.WriteString(paymentUrl);
            serializer.WriteDouble(minAmountFor3DS);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            // id is restored here even though the constructor never sets it.
            id = deserializer.ReadLong();
            site = deserializer.ReadString();
            rang = deserializer.ReadString();
            merchantId = deserializer.ReadString();
            hmacKey = deserializer.ReadString();
            dddSecureUrl = deserializer.ReadString();
            paymentUrl = deserializer.ReadString();
            minAmountFor3DS = deserializer.ReadDouble();
        }
    }
}
