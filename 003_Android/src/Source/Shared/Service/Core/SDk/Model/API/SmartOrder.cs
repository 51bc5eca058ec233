/*
 * Order model holding the store, carts, scanned items, totals, status, score, rewards, validation
 * and intervention results, with a hand-written binary layout for save and restore. Nullable longs
 * are written as -1 when absent. On read, a negative value leaves the property untouched.
 * Serialize and Deserialize walk one shared field sequence. That sequence differs from the
 * constructor's parameter order at the end: reversed, weightGap and calculatedProbability come
 * before scannedShoppingBags.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared
{
    public class SmartOrder : ISerializable, IDeserializable<SmartOrder>
    {
        public long id { get; set; }

        public long? externalOrderId { get; set; }

        public string memberId { get; set; }

        public Store store { get; set; }

        public List<Cart> carts { get; set; }

        public List<ScannedItem> items { get; set; }

        public List<ItemErrorDto> itemErrors { get; set; }

        public double totalPrice { get; set; }

        public double totalGrossPrice { get; set; }

        public double totalDiscount { get; set; }

        public int totalItems { get; set; }

        public OrderStatus status { get; set; }

        public long? checkoutTime { get; set; }

        public Score score { get; set; }

        public List<PriceReductionReward> rewards { get; set; }

        public Validation validation { get; set; }

        public List<AbstractInterventionResult> interventionResults { get; set; }

        public List<ScannedShoppingBag> scannedShoppingBags { get; set; }

        public bool reversed { get; set; }

        public double weightGap { get; set; }

        public string calculatedProbability { get; set; }

        /// <summary>
        /// Treats checkoutTime as epoch milliseconds in UTC and formats it day first. A null time
        /// gives 01/01/1970, and 86400000 gives 02/01/1970. The '/' in the pattern is the current
        /// culture's date separator.
        /// </summary>
        public string checkoutTimeStr {
            get {
                long checkTime = checkoutTime ?? 0;
                DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                dateTime = dateTime.AddMilliseconds((double)checkTime);
                return dateTime.ToString("dd/MM/yyyy");
            }
        }

        /// <summary>
        /// Only items and interventionResults are created; carts, itemErrors, rewards and
        /// scannedShoppingBags stay null. id starts at -99 rather than 0.
        /// </summary>
        public SmartOrder()
        {
            items = new List<ScannedItem>();
            interventionResults = new List<AbstractInterventionResult>();
            this.id = -99;
        }

        /// <summary>
        /// reversed, weightGap and calculatedProbability are not parameters and keep their default
        /// values.
        /// </summary>
        public SmartOrder(long id, long? externalOrderId, string memberId, Store store, List<Cart> carts, List<ScannedItem> items, List<ItemErrorDto> itemErrors, double totalPrice, double totalGrossPrice, double totalDiscount, int totalItems, OrderStatus status, long? checkoutTime, Score score, List<PriceReductionReward> rewards, Validation validation, List<AbstractInterventionResult> interventionResults,
            List<ScannedShoppingBag> scannedShoppingBags)
        {
            this.id = id;
            this.externalOrderId = externalOrderId;
            this.memberId = memberId;
            this.store = store;
            this.carts = carts;
            this.items = items;
            this.itemErrors = itemErrors;
            this.totalPrice = totalPrice;
            this.totalGrossPrice = totalGrossPrice;
            this.totalDiscount = totalDiscount;
            this.totalItems = totalItems;
            this.status = status;
            this.checkoutTime = checkoutTime;
            this.score = score;
            this.rewards = rewards;
            this.validation = validation;
            this.interventionResults = interventionResults;
            this.scannedShoppingBags = scannedShoppingBags;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteLong(id);
            // -1 stands for null here; any stored negative id comes back as no value, while 0 is
            // kept.
            serializer.WriteLong(externalOrderId ?? -1);
            serializer.WriteString(memberId);
            serializer.WriteSerializable(store, flags);
            serializer.WriteSerializableList<Cart>(carts, flags);
            serializer.WriteSerializableList<ScannedItem>(items, flags);
            serializer.WriteSerializableList<ItemErrorDto>(itemErrors, flags);
            serializer.WriteDouble(totalPrice);
            serializer.WriteDouble(totalGrossPrice);
            serializer.WriteDouble(totalDiscount);
            serializer.WriteInt(totalItems);
            // The enum is written through the serializer's enum support, so renumbering
            // OrderStatus changes what saved orders read back as.
            serializer.WriteEnum(status);
            serializer.WriteLong(checkoutTime ?? -1);
            serializer.WriteSerializable(score, flags);
            serializer.WriteSerializableList<PriceReductionReward>(rewards, flags);
            serializer.WriteSerializable(validation, flags);
            // Each element writes through its own virtual Serialize, so subclass fields such as
            // age are included in the stream.
            serializer.WriteSerializableList<AbstractInterventionResult>(interventionResults, flags);
            serializer.WriteBoolean(reversed);
            serializer.WriteDouble(weightGap);
            serializer.WriteString(calculatedProbability);
            serializer.WriteSerializableList<ScannedShoppingBag>(scannedShoppingBags, flags);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.id = deserializer.ReadLong();
            long buffer_externalOrderId = deserializer.ReadLong();
            // Only a non-negative value is assigned. Otherwise the property keeps what it already
            // held, which after the default constructor is null.
            if (buffer_externalOrderId >= 0) this.externalOrderId = buffer_externalOrderId;
            this.memberId = deserializer.ReadString();
            this.store = deserializer.ReadDeserializable<Store>();
            this.carts = deserializer.ReadDeserializableList<Cart>();
            this.items = deserializer.ReadDeserializableList<ScannedItem>();
            this.itemErrors = deserializer.ReadDeserializableList<ItemErrorDto>();
            this.totalPrice = deserializer.ReadDouble();
            this.totalGrossPrice = deserializer.ReadDouble();
            this.totalDiscount = deserializer.ReadDouble();
            this.totalItems = deserializer.ReadInt();
            this.status = deserializer.ReadEnum<OrderStatus>();
            long buffer_checkoutTime = deserializer.ReadLong();
            // Same rule as externalOrderId: -1 written for null leaves checkoutTime unassigned.
            if (buffer_checkoutTime >= 0) this.checkoutTime = buffer_checkoutTime;
            this.score = deserializer.ReadDeserializable<Score>();
            this.rewards = deserializer.ReadDeserializableList<PriceReductionReward>();
            this.validation = deserializer.ReadDeserializable<Validation>();
            this.interventionResults = deserializer.ReadDeserializableList<AbstractInterventionResult>();
            this.reversed = deserializer.ReadBoolean();
            this.weightGap = deserializer.ReadDouble();
            this.calculatedProbability = deserializer.ReadString();
            // Read last, matching its position after calculatedProbability in Serialize.
            this.scannedShoppingBags = deserializer.ReadDeserializableList<ScannedShoppingBag>();
        }

        public override string ToString()
        {
            // A null checkoutTime or memberId prints as empty text; id appears in both halves of
            // the output.
            return string.Format("id: {0} - status: {1} - memberId: {2} - totalPrice: {3} - totalGrossPrice: {4} - totalDiscount: {5} - totalItems: {6} ",
                id, status, memberId, totalPrice, totalGrossPrice, totalDiscount, totalItems) +
                string.Format("- id: {0} - checkoutTime: {1} - reversed: {2} - weightGap: {3} - calculatedProbability: {4}",
                id, checkoutTime, reversed, weightGap, calculatedProbability);
        }

        /// <summary>
        /// False when there is no validation, instead of throwing; true only when the validation
        /// carries an override.
        /// </summary>
        public bool IsValidationOVerriden()
        {
            return validation != null && validation.validationOverride != null;
        }
    }
}
