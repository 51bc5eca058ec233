/*
 * Converts shopping bags between model objects and several contract shapes. The four list
 * overloads share one pattern. Each returns a new empty list for null or empty input. Otherwise
 * each converts its elements through the matching single-item method and leaves out null results.
 * Of the single-item conversions, only the ShoppingBagContract one checks its argument for null. A
 * bag id of -1 on the model side becomes a null id in the contract. A contract with a null id is
 * dropped on the way back to the model.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters {
    public class ShoppingBagConverter {
        
        private BarcodeEntryMethodConverter entryMethodConverter;
        
        public ShoppingBagConverter() {
            entryMethodConverter = new BarcodeEntryMethodConverter();
        }

        /// <summary>
        /// Builds bag type contracts from scanned bags; every element must be non-null, because the
        /// single-item convert reads its fields without a check.
        /// </summary>
        public List<ShoppingBagTypeContract> convert(List<ScannedShoppingBag> shoppingBags) {
            var shoppingBagTypeContracts = new List<ShoppingBagTypeContract>();
            
            if (shoppingBags == null || shoppingBags.Count == 0) {
                return shoppingBagTypeContracts;
            }

            foreach (var shoppingBagType in shoppingBags) {
                var shoppingBagTypeContract = convert(shoppingBagType);
                if (shoppingBagTypeContract != null) {
                    shoppingBagTypeContracts.Add(shoppingBagTypeContract);
                }
            }
            
            return shoppingBagTypeContracts;
        }
        
        /// <summary>
        /// Builds the fuller ScannedShoppingBagContract form; this uses a separate method name,
        /// since the element type alone would not tell it apart from the overload above.
        /// </summary>
        public List<ScannedShoppingBagContract> convertToScannedShoppingBags(List<ScannedShoppingBag> shoppingBags) {
            var scannedShoppingBagContracts = new List<ScannedShoppingBagContract>();
            
            if (shoppingBags == null || shoppingBags.Count == 0) {
                return scannedShoppingBagContracts;
            }

            foreach (var shoppingBagType in shoppingBags) {
                var shoppingBagTypeContract = convertToScannedShoppingBag(shoppingBagType);
                if (shoppingBagTypeContract != null) {
                    scannedShoppingBagContracts.Add(shoppingBagTypeContract);
                }
            }
            
            return scannedShoppingBagContracts;
        }

        /// <summary>
        /// Contracts whose id is null convert to null and are dropped here, so the result can be
        /// shorter than the input.
        /// </summary>
        public List<ScannedShoppingBag> convert(List<ScannedShoppingBagContract> shoppingBagsContract) {
            var scannedShoppingBags = new List<ScannedShoppingBag>();
            
            if (shoppingBagsContract == null || shoppingBagsContract.Count == 0) {
                return scannedShoppingBags;
            }

            foreach (var shoppingBagContract in shoppingBagsContract) {
                var shoppingBag = convert(shoppingBagContract);
                if (shoppingBag != null) {
                    scannedShoppingBags.Add(shoppingBag);
                }
            }
            
            return scannedShoppingBags;
        }
        
        public List<ShoppingBag> convert(List<ShoppingBagContract> shoppingBagsContract) {
            var shoppingBags = new List<ShoppingBag>();
            
            if (shoppingBagsContract == null || shoppingBagsContract.Count == 0) {
                return shoppingBags;
            }

            foreach (var shoppingBagContract in shoppingBagsContract) {
                var shoppingBag = convert(shoppingBagContract);
                if (shoppingBag != null) {
                    shoppingBags.Add(shoppingBag);
                }
            }
            
            return shoppingBags;
        }

        /// <summary>
        /// Only id, quantity, entry method and scanned barcode are sent; barcode, description, icon
        /// and weight are not part of this contract.
        /// </summary>
        public ShoppingBagTypeContract convert(ScannedShoppingBag shoppingBagType) {
            return new ShoppingBagTypeContract(shoppingBagType.id, shoppingBagType.quantity,
                entryMethodConverter.Convert(shoppingBagType.entryMethod), shoppingBagType.scannedBarcode);
        }
        
        public ScannedShoppingBagContract convertToScannedShoppingBag(ScannedShoppingBag shoppingBagType) {
            // An id of -1 is sent as null, while any other id, 0 included, is sent as is.
            long? id = shoppingBagType.id == -1 ? null : (long?)shoppingBagType.id;
            var contract = new ScannedShoppingBagContract() {
                id = id,
                barcode = shoppingBagType.barcode,
                description = shoppingBagType.description,
                quantity = shoppingBagType.quantity,
                scannedBarcode = shoppingBagType.scannedBarcode,
            };

            // Entry method is set after the initializer and translated by the
            // BarcodeEntryMethodConverter created in the constructor.
            var method = entryMethodConverter.Convert(shoppingBagType.entryMethod);
            contract.entryMethod = method;
            return contract;
        }
        
        public ScannedShoppingBag convert(ScannedShoppingBagContract shoppingBagContract) {
            // A contract without an id is treated as unusable and yields null; the contract itself
            // must be non-null.
            if (shoppingBagContract.id == null) {
                return null;
            }

            // With no description, the id is used as text, so id 42 gives the description "42".
            var description = shoppingBagContract.description ?? $"{shoppingBagContract.id}";
            
            // The id is known to be non-null here, so the 0 fallback never applies; missing weight
            // and quantity do become 0.
            return new ScannedShoppingBag(shoppingBagContract.id ?? 0,
                shoppingBagContract.barcode,
                description,
                shoppingBagContract.iconName,
                shoppingBagContract.weight ?? 0,
                shoppingBagContract.scannedBarcode,
                shoppingBagContract.quantity ?? 0,
                entryMethodConverter.Convert(shoppingBagContract.entryMethod));
        }


        public ShoppingBag convert(ShoppingBagContract shoppingBagContract) {
            // This overload accepts a null contract as well as a null id and returns null for
            // either.
            if (shoppingBagContract == null || shoppingBagContract.id == null) {
                return null;
            }

            // Weight defaults to 0; barcode, description and icon name are copied even when null.
            return new ShoppingBag(shoppingBagContract.id ?? 0, shoppingBagContract.barcode,
                shoppingBagContract.description, shoppingBagContract.iconName, shoppingBagContract.weight ?? 0);
        }
    }
}
