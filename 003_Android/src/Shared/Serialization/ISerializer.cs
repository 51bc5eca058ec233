/*
 * Declares one write per kind of value, mirroring IDeserializer read for read. The flags argument
 * of the object writes is passed on to each object's own Serialize.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public interface ISerializer
    {
        void WriteString(string value);

        void WriteBoolean(bool value);

        void WriteInt(int value);

        void WriteLong(long value);

        void WriteDouble(double value);

        void WriteEnum(Enum value);

        void WriteEnumList<TEnum>(List<TEnum> values) where TEnum : struct;

        void WriteEnumArray<TEnum>(TEnum[] values) where TEnum : struct;

        void WriteByteArray(byte[] value);

        void WriteStringArrayDictionary(Dictionary<string, string[]> value);

        void WriteSerializable(ISerializable value, int flags);

        void WriteSerializableList<TSerializable>(List<TSerializable> values, int flags) where TSerializable : ISerializable;

        void WriteSerializableArray<TSerializable>(TSerializable[] values, int flags) where TSerializable : ISerializable;
    }
}
