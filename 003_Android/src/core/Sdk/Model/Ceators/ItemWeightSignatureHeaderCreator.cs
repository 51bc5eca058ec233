/*
 * Returns a new ItemWeightSignatureHeader whatever className is given; subclasses can override
 * Create.
 */
namespace Shared.MivaLin.Model.Ceators
{
    public class ItemWeightSignatureHeaderCreator : IDeserializableCreator<ItemWeightSignatureHeader>
    {
        public virtual IDeserializable<ItemWeightSignatureHeader> Create(string className)
        {
            return new ItemWeightSignatureHeader();
        }
    }
}
