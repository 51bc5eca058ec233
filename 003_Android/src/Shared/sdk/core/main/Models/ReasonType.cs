/*
 * A selectable reason entry with text, a selection flag, a priority and an id, which writes and
 * reads itself through the serializer interfaces.
 */
using System;

namespace Shared
{
    [Serializable]
    public class ReasonType:ISerializable,IDeserializable<ReasonType>
    {
        public string value { get; set; }
        public bool isSelected { get; set; }
        public int priority { get; set; }
        public int id { get; set; }

        /// <summary>
        /// Leaves every value at its default, for callers that fill the fields afterwards, such as
        /// through Deserialize.
        /// </summary>
        public ReasonType() { }

        public ReasonType(string value,bool isSelected,int priority,int id)
        {
            this.value = value;
            this.isSelected = isSelected;
            this.priority = priority;
            this.id = id;
        }

        /// <summary>
        /// Writes string, boolean, int, int in this order. Deserialize reads the same sequence, so
        /// any change must be made to both methods together.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteString(value);
            serializer.WriteBoolean(isSelected);
            serializer.WriteInt(priority);
            serializer.WriteInt(id);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            value = deserializer.ReadString();
            isSelected = deserializer.ReadBoolean();
            priority = deserializer.ReadInt();
            id = deserializer.ReadInt();
        }
    }
}
