/*
 * Returns a new ItemDataExtender for any className; subclasses can override Create.
 */
namespace Shared.MivaLin.Model.Ceators
{
    public class ItemDataExtenderCreator : IDeserializableCreator<ItemDataExtender>
    {
        public virtual IDeserializable<ItemDataExtender> Create(string className)
        {
            return new ItemDataExtender();
        }
    }
}
