/*
 * Converts item descriptions in both directions and trims the short and long text on every
 * conversion. Both text values must be non-null, because Trim is called on each of them.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters {
    public class ItemDescriptionConverter {

        public ItemDescription Convert(ItemDescriptionContract contract) {
            if (contract == null) {
                return null;
            }

            // Trimming on the way in means a contract value such as "  Milk " is stored as "Milk".
            return new ItemDescription(contract.shortValue.Trim(), contract.longValue.Trim());
        }


        public ItemDescriptionContract Convert(ItemDescription description) {
            if (description == null) {
                return null;
            }

            return new ItemDescriptionContract(description.shortValue.Trim(), description.longValue.Trim());
        }
    }
}
