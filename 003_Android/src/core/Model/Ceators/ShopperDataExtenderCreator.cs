/*
 * Returns a new ShopperDataExtender for any className; subclasses can override Create.
 */
namespace Shared.MivaLin.Model.Ceators
{
    public class ShopperDataExtenderCreator : IDeserializableCreator<ShopperDataExtender>
    {
        public virtual IDeserializable<ShopperDataExtender> Create(string className)
        {
            return new ShopperDataExtender();
        }
    }
}
