/*
 * Reads back the values a matching writer put into a byte array, using a BinaryReader over a
 * MemoryStream. Every method consumes the bytes of exactly one value, so the caller must issue
 * reads in the same order as the writes were made. Nullable single values start with a boolean
 * flag. Collections start with an Int32 count, where a negative count means null. Objects are
 * rebuilt by resolving an instance through SmartResolver and letting it read its own fields back
 * through this same reader.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Shared
{
    /// <summary>
    /// Reads back, in the same order, the values a BinarySerializer wrote.
    /// </summary>
    public class BinaryDeserializer : IDeserializer
    {
        /// <summary>
        /// A single read position that every method and every nested object read advances in turn.
        /// </summary>
        private readonly BinaryReader reader;

        public BinaryDeserializer(byte[] data)
        {
            reader = new BinaryReader(new MemoryStream(data));
        }

        public string ReadString()
        {
            // A false flag yields null and consumes nothing more; a true flag is followed by the
            // length-prefixed string.
            return reader.ReadBoolean() ? reader.ReadString() : null;
        }

        public bool ReadBoolean()
        {
            return reader.ReadBoolean();
        }

        public int ReadInt()
        {
            return reader.ReadInt32();
        }

        public long ReadLong()
        {
            return reader.ReadInt64();
        }

        public double ReadDouble()
        {
            return reader.ReadDouble();
        }

        public TEnum ReadEnum<TEnum>() where TEnum : struct
        {
            // A false flag yields default(TEnum), the zero value, rather than null; otherwise the
            // stored Int64 is turned back into the enum.
            return reader.ReadBoolean() ? (TEnum)Enum.ToObject(typeof(TEnum), reader.ReadInt64()) : default(TEnum);
        }

        public List<TEnum> ReadEnumList<TEnum>() where TEnum : struct
        {
            TEnum[] values = ReadEnumArray<TEnum>();
            return values == null ? null : new List<TEnum>(values);
        }

        public TEnum[] ReadEnumArray<TEnum>() where TEnum : struct
        {
            // A count of -1 means null and 0 means an empty array; for example, 2 is followed by
            // two Int64 values.
            int count = reader.ReadInt32();
            if (count < 0)
            {
                return null;
            }
            TEnum[] values = new TEnum[count];
            for (int i = 0; i < count; i++)
            {
                // Elements carry no null flag, unlike ReadEnum.
                values[i] = (TEnum)Enum.ToObject(typeof(TEnum), reader.ReadInt64());
            }
            return values;
        }

        public byte[] ReadByteArray()
        {
            int length = reader.ReadInt32();
            // A negative length means null; otherwise exactly that many bytes follow.
            return length < 0 ? null : reader.ReadBytes(length);
        }

        public Dictionary<string, string[]> ReadStringArrayDictionary()
        {
            int count = reader.ReadInt32();
            if (count < 0)
            {
                return null;
            }
            Dictionary<string, string[]> value = new Dictionary<string, string[]>();
            for (int i = 0; i < count; i++)
            {
                // Keys come back in the order they were written; a repeated key overwrites the
                // earlier entry through the indexer.
                string key = ReadString();
                int length = reader.ReadInt32();
                string[] items = null;
                // A negative per-entry length leaves that key mapped to null.
                if (length >= 0)
                {
                    items = new string[length];
                    for (int j = 0; j < length; j++)
                    {
                        items[j] = ReadString();
                    }
                }
                value[key] = items;
            }
            return value;
        }

        // The registered creator picks the subclass by the written class name; otherwise the registered factory makes the object.
        public TSerializable ReadDeserializable<TSerializable>() where TSerializable : ISerializable
        {
            if (!reader.ReadBoolean())
            {
                // For a reference type this is null, and no class name follows in the stream.
                return default(TSerializable);
            }
            // The name is always consumed, even when no creator is registered to use it.
            string className = reader.ReadString();
            // The registered creator is tried first; if it is absent or returns null, the resolved
            // IDeserializable is used instead.
            IDeserializable<TSerializable> deserializable = SmartResolver.GetInstance<IDeserializableCreator<TSerializable>>()?.Create(className)
                ?? SmartResolver.GetInstance<IDeserializable<TSerializable>>();
            // The instance reads its fields from the current position, so its reads must match its
            // own writes in order.
            deserializable.Deserialize(this);
            // The cast requires the resolved instance to also be a TSerializable.
            return (TSerializable)deserializable;
        }

        public List<TSerializable> ReadDeserializableList<TSerializable>() where TSerializable : ISerializable
        {
            TSerializable[] values = ReadDeserializableArray<TSerializable>();
            // A null array stays null, so the list keeps the null-versus-empty distinction.
            return values == null ? null : new List<TSerializable>(values);
        }

        public TSerializable[] ReadDeserializableArray<TSerializable>() where TSerializable : ISerializable
        {
            int count = reader.ReadInt32();
            if (count < 0)
            {
                return null;
            }
            TSerializable[] values = new TSerializable[count];
            for (int i = 0; i < count; i++)
            {
                // Each element has its own flag and class name, so null elements come back as
                // default.
                values[i] = ReadDeserializable<TSerializable>();
            }
            return values;
        }
    }
}
