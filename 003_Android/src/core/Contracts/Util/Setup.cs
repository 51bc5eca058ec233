/*
 * Registers a factory for each of five converter interfaces with SmartResolver, then calls
 * RegisterExtension.
 */
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts
{
    public class SetupContract : ISetupContract
    {
        public void Register()
        {
            SmartResolver.RegisterType<IItemWeightSignatureHeaderConverter>(() => new ItemWeightSignatureHeaderConverter());
            SmartResolver.RegisterType<IItemDataExtenderConverter>(() => new ItemDataExtenderConverter());
            SmartResolver.RegisterType<IShopperDataExtenderConverter>(() => new ShopperDataExtenderConverter());
            SmartResolver.RegisterType<IAppConfigurationConverter>(() => new AppConfigurationConverter());
            SmartResolver.RegisterType<IMobileConfigurationConverter>(() => new MobileConfigurationConverter());

            RegisterExtension();
        }

        /// <summary>
        /// Empty hook that runs after the base registrations; a subclass overrides it to register
        /// more types without repeating the five above.
        /// </summary>
        protected virtual void RegisterExtension()
        {
        }
    }
}
