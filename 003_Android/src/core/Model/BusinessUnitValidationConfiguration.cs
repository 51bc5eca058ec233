/*
 * Stores one admin action and writes it to, or reads it from, a serializer as a single enum.
 */
using Shared.MivaLin.Model.Store;

namespace Shared.MivaLin.Model
{
    public class BusinessUnitValidationConfiguration : ISerializable, IDeserializable<BusinessUnitValidationConfiguration>
    {
        public AdminAction adminAction { get; set; }

        public BusinessUnitValidationConfiguration()
        {
        }

        public BusinessUnitValidationConfiguration(AdminAction adminAction)
        {
            this.adminAction = adminAction;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteEnum(adminAction);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            // Reads back exactly the one value that Serialize writes.
            adminAction = deserializer.ReadEnum<AdminAction>();
        }
    }
}
