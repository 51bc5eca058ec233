/*
 * Holds a customer id and its shopper data extenders, and writes them to and reads them from the
 * serializer in one fixed order: the extender list first, then the customer id.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public class Member : ISerializable, IDeserializable<Member>
    {
        public List<ShopperDataExtender> dataExtenders { get; private set; }
        public String customerId { get; private set; }

        public Member()
        {

        }

        public Member(List<ShopperDataExtender> dataExtenders, String customerId)
        {
            this.dataExtenders = dataExtenders;
            this.customerId = customerId;
        }

        public void Serialize(ISerializer serializer, Int32 flags)
        {
            serializer.WriteSerializableList(dataExtenders, flags);
            serializer.WriteString(customerId);
        }

        /// <summary>
        /// Reads must follow the order that Serialize writes; swapping them would misread saved
        /// data.
        /// </summary>
        public void Deserialize(IDeserializer deserializer)
        {
            dataExtenders = deserializer.ReadDeserializableList<ShopperDataExtender>();
            customerId = deserializer.ReadString();
        }

        public override String ToString()
        {
            // A null list is shown as count -1, so an empty list (0) and a missing one can be told
            // apart.
            return String.Format("{0} - dataExtendersCount: {1}, customerId: {2}", GetType().Name, dataExtenders?.Count ?? -1, customerId);
        }
    }
}
