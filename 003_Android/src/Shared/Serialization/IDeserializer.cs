/*
 * Declares one read per kind of value, each matching a write in ISerializer. Values carry no tags
 * in the stream, so callers must read them in exactly the order they were written.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IDeserializer
    {
        string ReadString();

        bool ReadBoolean();

        int ReadInt();

        long ReadLong();

        double ReadDouble();

        TEnum ReadEnum<TEnum>() where TEnum : struct;

        List<TEnum> ReadEnumList<TEnum>() where TEnum : struct;

        TEnum[] ReadEnumArray<TEnum>() where TEnum : struct;

        byte[] ReadByteArray();

        Dictionary<string, string[]> ReadStringArrayDictionary();

        TSerializable ReadDeserializable<TSerializable>() where TSerializable : ISerializable;

        List<TSerializable> ReadDeserializableList<TSerializable>() where TSerializable : ISerializable;

        TSerializable[] ReadDeserializableArray<TSerializable>() where TSerializable : ISerializable;
    }
}
