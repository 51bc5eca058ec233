/*
 * Base record for intervention outcomes on an order, with a shared field set and a fixed binary
 * layout. Subclasses extend that layout by calling the base method first and then appending their
 * own fields.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared
{
    public class AbstractInterventionResult : IComparable, ISerializable, IDeserializable<AbstractInterventionResult>
    {
        public string name { get; set; }
        public long id { get; set; }
        public bool approved { get; set; }
        public string approverId { get; set; }
        public string message { get; set; }
        public long orderId { get; set; }
        public List<ScannedItem> scannedItems { get; set; }
        public string arguments { get; set; }
        public bool approvalRequired { get; set; }
        public bool triggered { get; set; }

        /// <summary>
        /// Reports every pair as equal, so the base type imposes no ordering; subclasses override
        /// this to sort.
        /// </summary>
        public virtual int CompareTo(Object obj)
        {
            return 0;
        }

        public AbstractInterventionResult() { }

        /// <summary>
        /// Parameter order puts id before name, which is the same order Serialize uses, not the
        /// property declaration order.
        /// </summary>
        public AbstractInterventionResult(long id, string name, bool approved, string approverId, string message, long orderId, List<ScannedItem> scannedItems, string arguments, bool approvalRequired, bool triggered)
        {
            this.id = id;
            this.name = name;
            this.approved = approved;
            this.approverId = approverId;
            this.message = message;
            this.orderId = orderId;
            this.scannedItems = scannedItems;
            this.arguments = arguments;
            this.approvalRequired = approvalRequired;
            this.triggered = triggered;
        }

        /// <summary>
        /// This sequence is the stored layout, and Deserialize must read the same fields in the
        /// same order. A subclass appends its own fields after this call, so fields added here
        /// shift every subclass's data.
        /// </summary>
        public virtual void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteLong(id);
            serializer.WriteString(name);
            serializer.WriteBoolean(approved);
            serializer.WriteString(approverId);
            serializer.WriteString(message);
            serializer.WriteLong(orderId);
            serializer.WriteSerializableList<ScannedItem>(scannedItems, flags);
            serializer.WriteString(arguments);
            serializer.WriteBoolean(approvalRequired);
            serializer.WriteBoolean(triggered);
        }

        /// <summary>
        /// Reads in the exact order Serialize writes; a null scannedItems list round-trips however
        /// the serializer encodes it.
        /// </summary>
        public virtual void Deserialize(IDeserializer deserializer)
        {
            id = deserializer.ReadLong();
            name = deserializer.ReadString();
            approved = deserializer.ReadBoolean();
            approverId = deserializer.ReadString();
            message = deserializer.ReadString();
            orderId = deserializer.ReadLong();
            scannedItems = deserializer.ReadDeserializableList<ScannedItem>();
            arguments = deserializer.ReadString();
            approvalRequired = deserializer.ReadBoolean();
            triggered = deserializer.ReadBoolean();
        }
    }
}
