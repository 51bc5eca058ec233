/*
 * Turns scanned items, weight signatures, linked items and shopping bags into the text shown as
 * their name. For a scanned item the short description is used, decorated with a localized label
 * for departments and bundles, and the barcode data is the fallback when there is no description
 * or it ends up empty.
 */
namespace Shared.MivaLin.Views.Converters
{
    public class ItemNameConverter
    {
        public string Convert(ScannedItem item)
        {
            ItemDescription descriptionObject = item.description;
            if (descriptionObject == null)
            {
                return item.scannedBarcode?.Data;
            }

            string description = descriptionObject.shortValue;
            // The department prefix flag is read again on every call.
            IConfigurationFlag config = SmartResolver.GetInstance<IConfigurationFlag>();

            switch (item.type)
            {
                case ScannedItemType.DEPARTMENT:
                    string departmentString = LanguageUtils.LocalizedString("departmentSaleLineTitle");
                    // With the flag set, a department reads 'label - description'; otherwise only
                    // the localized label is shown and the description is dropped.
                    description = config.showDepartmentRowPrefix() ? departmentString + " - " + description : departmentString;
                    break;
                case ScannedItemType.BUNDLE:
                    string bundledString = LanguageUtils.LocalizedString("bundledItem");
                    // A bundle whose short description is exactly 'Bundle' shows just the
                    // localized label; any other text becomes 'label - text'.
                    description = description == "Bundle" ? bundledString : bundledString + " - " + description;
                    break;
                default:
                    break;
            }

            // Null or empty text falls back to the barcode data, which can itself be null.
            if (string.IsNullOrEmpty(description)) {
                return item.scannedBarcode?.Data;
            }

            return description;
        }

        public string Convert(ItemWeightSignatureHeader weightSignature)
        {
            return weightSignature?.getItemDescription();
        }

        public string Convert(LinkedItem linkedItem)
        {
            return linkedItem.description;
        }

        public string Convert(ScannedShoppingBag shoppingBag)
        {
            return shoppingBag.description.Trim();
        }
    }
}
