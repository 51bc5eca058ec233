/*
 * Writes values in sequence into a MemoryStream through a BinaryWriter; ToByteArray flushes and
 * copies out everything written so far. The layout mirrors the deserializer. Nullable single
 * values get a leading boolean. Collections get a leading Int32 count, with -1 for null. Objects
 * get a flag, their full type name, and then whatever their own Serialize writes back through this
 * same serializer. The flags argument is only handed on to each object and is never written
 * itself.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Shared
{
    /// <summary>
    /// Writes the saved state as a sequence of values; BinaryDeserializer reads the same sequence back.
    /// </summary>
    public class BinarySerializer : ISerializer
    {
        /// <summary>
        /// Owned by this serializer; each write appends, and nothing is ever cleared.
        /// </summary>
        private readonly MemoryStream stream = new MemoryStream();
        private readonly BinaryWriter writer;

        public BinarySerializer()
        {
            writer = new BinaryWriter(stream);
        }

        public byte[] ToByteArray()
        {
            // Flushes first so that buffered bytes are included in the copy.
            writer.Flush();
            return stream.ToArray();
        }

        public void WriteString(string value)
        {
            // The presence flag comes first so the reader knows whether a string follows.
            writer.Write(value != null);
            if (value != null)
            {
                writer.Write(value);
            }
        }

        public void WriteBoolean(bool value)
        {
            writer.Write(value);
        }

        public void WriteInt(int value)
        {
            writer.Write(value);
        }

        public void WriteLong(long value)
        {
            writer.Write(value);
        }

        public void WriteDouble(double value)
        {
            writer.Write(value);
        }

        public void WriteEnum(Enum value)
        {
            writer.Write(value != null);
            if (value != null)
            {
                // The enum's numeric value is written; for example, a member with value 3 writes
                // 3L, which the reader turns back with Enum.ToObject.
                writer.Write(Convert.ToInt64(value));
            }
        }

        public void WriteEnumList<TEnum>(List<TEnum> values) where TEnum : struct
        {
            // A null list becomes a null array, and so a count of -1.
            WriteEnumArray(values?.ToArray());
        }

        public void WriteEnumArray<TEnum>(TEnum[] values) where TEnum : struct
        {
            // -1 marks null, which keeps an empty array (count 0) distinct from null.
            writer.Write(values == null ? -1 : values.Length);
            if (values == null)
            {
                return;
            }
            foreach (TEnum value in values)
            {
                // Elements are written bare, with no per-element null flag.
                writer.Write(Convert.ToInt64(value));
            }
        }

        public void WriteByteArray(byte[] value)
        {
            writer.Write(value == null ? -1 : value.Length);
            if (value != null)
            {
                writer.Write(value);
            }
        }

        public void WriteStringArrayDictionary(Dictionary<string, string[]> value)
        {
            // Entries are written in the dictionary's enumeration order, and the reader rebuilds
            // them in that order.
            writer.Write(value == null ? -1 : value.Count);
            if (value == null)
            {
                return;
            }
            foreach (KeyValuePair<string, string[]> entry in value)
            {
                WriteString(entry.Key);
                // -1 marks a null value array for this key.
                writer.Write(entry.Value == null ? -1 : entry.Value.Length);
                if (entry.Value == null)
                {
                    continue;
                }
                foreach (string item in entry.Value)
                {
                    WriteString(item);
                }
            }
        }

        // The class name lets the reader pick the subclass through the registered IDeserializableCreator.
        public void WriteSerializable(ISerializable value, int flags)
        {
            writer.Write(value != null);
            if (value == null)
            {
                return;
            }
            // The namespace-qualified name is what the reader passes to the registered creator's
            // Create.
            writer.Write(value.GetType().FullName);
            // The object's fields follow its name, and its Deserialize must read them in the same
            // order.
            value.Serialize(this, flags);
        }

        public void WriteSerializableList<TSerializable>(List<TSerializable> values, int flags) where TSerializable : ISerializable
        {
            WriteSerializableArray(values?.ToArray(), flags);
        }

        public void WriteSerializableArray<TSerializable>(TSerializable[] values, int flags) where TSerializable : ISerializable
        {
            writer.Write(values == null ? -1 : values.Length);
            if (values == null)
            {
                return;
            }
            foreach (TSerializable value in values)
            {
                // Null elements are allowed: each one is written as a single false flag.
                WriteSerializable(value, flags);
            }
        }
    }
}
