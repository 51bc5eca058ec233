/*
 * Converts stores in both directions between StoreContract and Store. From contract to model, four
 * sub-configurations are gathered into a SmartBUConfiguration and payment connectivity, payment
 * options and currency are added. From model to contract, the same four parts are read back out of
 * store.configuration and passed flat to StoreContract's constructor. Each sub-converter is built
 * once in the constructor and shared by all calls, while a CurrencyConverter is made afresh on
 * each call. The list overload only goes from contract to model.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;
using Shared.MivaLin.Contracts.Converters.App;

namespace Shared.MivaLin.Contracts.Converters
{
    public class StoreConverter
    {
        /// <summary>
        /// Sub-converters for the nested parts of a store; the same instances serve both conversion
        /// directions.
        /// </summary>
        private BusinessUnitValidationConfigurationConverter validationConfigurationConverter;
        private HandHeldDeviceConfigurationConverter handHeldDeviceConfigurationConverter;
        private BusinessUnitAdvancedConfigurationConverter advancedConfigurationConverter;
        private LocalizationConfigurationConverter localizationConfigurationConverter;
        private BusinessUnitShoppingBagConfigurationConverter shoppingBagsConfigurationConverter;
        private PaymentConnectivityDetailsConverter paymentConnectivityDetailsConverter;
        private PaymentOptionsConverter paymentOptionsConverter;

        public StoreConverter()
        {
            validationConfigurationConverter = new BusinessUnitValidationConfigurationConverter();
            handHeldDeviceConfigurationConverter = new HandHeldDeviceConfigurationConverter();
            advancedConfigurationConverter = new BusinessUnitAdvancedConfigurationConverter();
            localizationConfigurationConverter = new LocalizationConfigurationConverter();
            shoppingBagsConfigurationConverter = new BusinessUnitShoppingBagConfigurationConverter();
            paymentConnectivityDetailsConverter = new PaymentConnectivityDetailsConverter();
            paymentOptionsConverter = new PaymentOptionsConverter();
        }

        /// <summary>
        /// A null list returns null, and null entries in it are dropped, so [s1, null] becomes a
        /// one-item list.
        /// </summary>
        public List<Store> Convert(List<StoreContract> storeContracts)
        {
            if (storeContracts == null)
                return null;

            var stores = new List<Store>();
            foreach (var storeContract in storeContracts)
            {
                var store = Convert(storeContract);
                if (store != null)
                    stores.Add(store);
            }
            return stores;
        }

        public Store Convert(StoreContract storeContract)
        {
            if (storeContract == null)
                return null;

            // The four configuration parts are converted independently; the shopping-bag converter
            // is called through its lowercase convert method.
            var smartConfiguration = new SmartBUConfiguration(
                validationConfigurationConverter.Convert(storeContract.validationConfiguration),
                handHeldDeviceConfigurationConverter.Convert(storeContract.handHeldDeviceConfiguration),
                advancedConfigurationConverter.Convert(storeContract.advancedConfiguration),
                shoppingBagsConfigurationConverter.convert(storeContract.shoppingBagConfiguration));

            // Payment options pass through PaymentOptionsConverter, which returns null for a null
            // collection and drops null options.
            var storePaymentOptions = paymentOptionsConverter.Convert(storeContract.PaymentOptions);
            // A new CurrencyConverter is created on each call rather than held in a field.
            var appCurrency = new CurrencyConverter().Convert(storeContract.appSupportedCurrency);
            return new Store(storeContract.id, storeContract.code,
                                storeContract.name, storeContract.address, storeContract.managerName, smartConfiguration,                                                           
                                paymentConnectivityDetailsConverter.Convert(storeContract.mpConnectivityDetails), storePaymentOptions, storeContract.isOrderingInactive, storeContract.wifiName, appCurrency);
        }

        /// <summary>
        /// Works in the reverse direction of the contract overload. store.configuration is
        /// dereferenced four times, so a store whose configuration is null throws
        /// NullReferenceException.
        /// </summary>
        public StoreContract Convert(Store store)
        {
            if (store == null)
                return null;

            var paymentOptionsContract = paymentOptionsConverter.Convert(store.paymentOptions);
            var appCurrency = new CurrencyConverter().Convert(store.supportedCurrency);
            // Arguments follow StoreContract's constructor order, which differs from Store's: the
            // flags and wifi name come before the connectivity details, and the currency comes
            // before the shopping-bag configuration.
            return new StoreContract(
                store.id,
                store.code,
                store.name,
                store.address,
                store.managerName,
                store.isOrderingInactive,
                store.wifiName,
                paymentConnectivityDetailsConverter.Convert(store.connectivityDetails),
                paymentOptionsContract,
                validationConfigurationConverter.Convert(store.configuration.validationConfiguration),
                handHeldDeviceConfigurationConverter.Convert(store.configuration.handHeldConfiguration),
                advancedConfigurationConverter.Convert(store.configuration.advancedConfiguration),
                appCurrency,
                shoppingBagsConfigurationConverter.convert(store.configuration.shoppingBagsConfiguration));
        }
    }
}
