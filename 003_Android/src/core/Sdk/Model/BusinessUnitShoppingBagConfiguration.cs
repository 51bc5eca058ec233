/*
 * Holds whether shopping bags are enabled, which banner to show and after how many seconds it is
 * removed, and serializes these as a boolean, an enum and an int.
 */
namespace Shared.MivaLin.Model
{
    public class BusinessUnitShoppingBagConfiguration : ISerializable, IDeserializable<BusinessUnitShoppingBagConfiguration>
    {
        /// <summary>
        /// Private setters: values come only from the constructor or from Deserialize.
        /// </summary>
        public bool enable { get; private set; }
        public ShoppingBagsBanner shoppingBagsBanner { get; private set; }
        public int autoRemoveBannerInSec { get; private set; }

        public BusinessUnitShoppingBagConfiguration()
        {
        }

        public BusinessUnitShoppingBagConfiguration(bool enable, ShoppingBagsBanner shoppingBagsBanner, int autoRemoveBannerInSec)
        {
            this.enable = enable;
            this.shoppingBagsBanner = shoppingBagsBanner;
            this.autoRemoveBannerInSec = autoRemoveBannerInSec;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteBoolean(enable);
            serializer.WriteEnum(shoppingBagsBanner);
            serializer.WriteInt(autoRemoveBannerInSec);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            // Reads in the exact order Serialize writes; a new field must be appended to both
            // methods.
            enable = deserializer.ReadBoolean();
            shoppingBagsBanner = deserializer.ReadEnum<ShoppingBagsBanner>();
            autoRemoveBannerInSec = deserializer.ReadInt();
        }
    }
}
