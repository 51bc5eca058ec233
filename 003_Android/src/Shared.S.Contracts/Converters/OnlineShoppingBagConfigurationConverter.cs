/*
 * Converts the business unit's shopping-bag settings between contract and model form. Those
 * settings are an enable flag, a banner choice and an auto-remove delay in seconds. The banner
 * itself goes through ShoppingBagsBannerConverter. In both directions that converter maps only
 * StartShopping and EndShopping, and anything else becomes EndShopping.
 */
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class BusinessUnitShoppingBagConfigurationConverter {

        private ShoppingBagsBannerConverter shoppingBagsBannerConverter;
        
        public BusinessUnitShoppingBagConfigurationConverter() {
            shoppingBagsBannerConverter = new ShoppingBagsBannerConverter();
        }

        public BusinessUnitShoppingBagConfiguration convert(BusinessUnitShoppingBagConfigurationContract shoppingBagsConfigurationContract) {
            // A null contract still yields an object: enable false, delay 0, and banner
            // ClientUnkown, which the banner converter turns into EndShopping.
            return new BusinessUnitShoppingBagConfiguration(shoppingBagsConfigurationContract?.enable ?? false, shoppingBagsBannerConverter.convert(shoppingBagsConfigurationContract?.shoppingBagsBanner ?? ShoppingBagsBannerContract.ClientUnkown), shoppingBagsConfigurationContract?.autoRemoveBannerInSec ?? 0);
        }
        
        public BusinessUnitShoppingBagConfigurationContract convert(BusinessUnitShoppingBagConfiguration shoppingBagsConfiguration) {
            // The reverse direction does not build defaults; a null model gives a null contract.
            if (shoppingBagsConfiguration == null) {
                return null;
            }
        
            return new BusinessUnitShoppingBagConfigurationContract(shoppingBagsConfiguration.enable, shoppingBagsBannerConverter.convert(shoppingBagsConfiguration.shoppingBagsBanner), shoppingBagsConfiguration.autoRemoveBannerInSec);
        }
    }

    public class ShoppingBagsBannerConverter {
        public ShoppingBagsBanner convert(ShoppingBagsBannerContract shoppingBagsBannerContract) {
            switch (shoppingBagsBannerContract) {
                case ShoppingBagsBannerContract.StartShopping:
                    return ShoppingBagsBanner.StartShopping;
                case ShoppingBagsBannerContract.EndShopping:
                    return ShoppingBagsBanner.EndShopping;
                // ClientUnkown and any other unlisted value land here, so an unknown banner from
                // the server shows as EndShopping.
                default:
                    return ShoppingBagsBanner.EndShopping;
            }
        }

        public ShoppingBagsBannerContract convert(ShoppingBagsBanner shoppingBagsBanner) {
            switch (shoppingBagsBanner) {
                case ShoppingBagsBanner.StartShopping:
                    return ShoppingBagsBannerContract.StartShopping;
                case ShoppingBagsBanner.EndShopping:
                    return ShoppingBagsBannerContract.EndShopping;
                // The model-to-contract fallback also gives EndShopping.
                default:
                    return ShoppingBagsBannerContract.EndShopping;
            }
        }
    }
}
