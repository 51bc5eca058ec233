/*
 * Extends a bag type with per-order data: the scanned barcode, a quantity, an entry method and an
 * originalQuantity baseline used to detect edits. Constructors copy the base fields, and only the
 * copy constructor also copies originalQuantity. It serializes its own fields after the base ones
 * and supplies product parameters with the ShoppingBag product type.
 */
using Shared.MivaLin.Model;

namespace Shared
{
    public class ScannedShoppingBag : ShoppingBag, ISerializable, IDeserializable<ScannedShoppingBag>, IProductParamsProvider
    {
        public string scannedBarcode { get; private set; }
        public int quantity { get; set; }
        public BarcodeEntryMethod entryMethod { get; set; }
        public int originalQuantity { get; set; }

        public ScannedShoppingBag()
        {
        }

        /// <summary>
        /// quantity defaults to 0, and originalQuantity stays 0 until set.
        /// </summary>
        public ScannedShoppingBag(ShoppingBag shoppingBag, string scannedBarcode = null, int quantity = 0, BarcodeEntryMethod entryMethod = null)
            : base(shoppingBag.id, shoppingBag.barcode, shoppingBag.description, shoppingBag.iconName, shoppingBag.weight)
        {
            this.scannedBarcode = scannedBarcode;
            this.quantity = quantity;
            this.entryMethod = entryMethod;
        }

        public ScannedShoppingBag(long id, string barcode, string description, string iconName, double weight, string scannedBarcode = null, int quantity = 0, BarcodeEntryMethod entryMethod = null)
           : base(id, barcode, description, iconName, weight)
        {
            this.scannedBarcode = scannedBarcode;
            this.quantity = quantity;
            this.entryMethod = entryMethod;
        }

        /// <summary>
        /// entryMethod is assigned by reference, so the copy and the source share that object.
        /// </summary>
        public ScannedShoppingBag(ScannedShoppingBag scannedShoppingBag)
            : this(scannedShoppingBag.id, scannedShoppingBag.barcode, scannedShoppingBag.description, scannedShoppingBag.iconName,
                  scannedShoppingBag.weight, scannedShoppingBag.scannedBarcode, scannedShoppingBag.quantity, scannedShoppingBag.entryMethod)
        {
            this.originalQuantity = scannedShoppingBag.originalQuantity;
        }

        /// <summary>
        /// Base fields first, then scannedBarcode, quantity and entryMethod; Deserialize reads the
        /// same sequence, so the two must change together.
        /// </summary>
        public override void Serialize(ISerializer serializer, int flags)
        {
            base.Serialize(serializer, flags);
            serializer.WriteString(scannedBarcode);
            serializer.WriteInt(quantity);
            serializer.WriteSerializable(entryMethod, flags);
        }

        public override void Deserialize(IDeserializer deserializer)
        {
            base.Deserialize(deserializer);
            scannedBarcode = deserializer.ReadString();
            quantity = deserializer.ReadInt();
            entryMethod = deserializer.ReadDeserializable<BarcodeEntryMethod>();
        }

        public ProductType productType => ProductType.ShoppingBag;

        public string getId()
        {
            return id.ToString();
        }

        public string getBarcode()
        {
            return barcode;
        }

        public string getScannedBarcode()
        {
            return scannedBarcode;
        }

        public string getIconName()
        {
            return iconName;
        }

        public override bool Equals(object obj)
        {
            // Equality depends only on id, so bags with different quantities or barcodes compare
            // equal when their ids match.
            if (!(obj is ScannedShoppingBag))
                return false;

            return ((ScannedShoppingBag)obj).id.Equals(id);
        }

        public override int GetHashCode()
        {
            // Because ^ binds tighter than ??, this returns the barcode's hash when barcode is set
            // and falls back to the id's hash only when barcode is null.
            return barcode?.GetHashCode() ?? 0 ^ id.GetHashCode();
        }
    }
}
