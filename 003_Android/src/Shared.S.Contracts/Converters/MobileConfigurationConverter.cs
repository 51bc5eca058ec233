/*
 * Builds the app's SmartAppConfiguration from a mobile configuration response. Convert first
 * stores the response in a protected field. It then calls one private builder per section, and
 * each builder reads its values from that field. Missing nullable values are replaced by fixed
 * defaults inside each builder. Subclasses can override ConvertDataExtender, and they can read the
 * same stored response.
 */
using System.Linq;
using Shared.MivaLin.Contracts.Converters.App;
using Shared.MivaLin.Contracts.Responses;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters {
    public class MobileConfigurationConverter : IMobileConfigurationConverter {
        /// <summary>
        /// Holds the response for the duration of a Convert call; the section builders read only
        /// from here, not from a parameter.
        /// </summary>
        protected MobileConfigurationResponse mobileConfigurationContract;

        public SmartAppConfiguration Convert(MobileConfigurationResponse mobileConfigurationContract) {
            // Must be assigned before any section builder runs, because every builder dereferences
            // this field.
            this.mobileConfigurationContract = mobileConfigurationContract;

            return new SmartAppConfiguration(ConvertGeneralConfiguration(),
                ConvertUserFlowConfiguration(),
                ConvertAdminConfiguration(),
                ConvertPubSubConfiguration(),
                ConvertHhdConfiguration(),
                ConvertDataExtender());
        }

        private GeneralConfiguration ConvertGeneralConfiguration() {
            Language[] languages = null;
            // When no languages are supplied, the array stays null instead of becoming empty.
            if (mobileConfigurationContract.supportedLanguages != null) {
                languages = new LanguageConverter().Convert(mobileConfigurationContract.supportedLanguages).ToArray();
            }

            var curr = new CurrencyConverter().Convert(mobileConfigurationContract.supportedCurrencies);

            var weightUnit = new UnitOfMeasureConverter().Convert(mobileConfigurationContract.weightUOM);

            var cartTypes = new CartTypeConverter().Convert(mobileConfigurationContract.supportedCartTypes);

            // The two logging and check-digit flags default to false when the response omits them.
            return new GeneralConfiguration(languages, curr, weightUnit,
                cartTypes, mobileConfigurationContract.shouldLogRequestResponse ?? false,
                mobileConfigurationContract.shouldRemoveCheckDigit ?? false);
        }

        private UserFlowConfiguration ConvertUserFlowConfiguration() {
            // A missing maxCartNum counts as 1, so multiple carts are on only for an explicit
            // value of 2 or more.
            bool isMultipleCartsSupported = (mobileConfigurationContract.maxCartNum ?? 1) > 1;
            var weightWarningItems = mobileConfigurationContract.weightWarningItems;
            var allowSplitBill = mobileConfigurationContract.allowSplitBill;
            // A missing or zero timeout gives 15. Otherwise the value is cast to int and
            // integer-divided by 1000, so 30000 gives 30 and 1500 gives 1.
            var validationTimeout = ((mobileConfigurationContract.validationTimeout ?? 0) == 0
                ? 15
                : (int) mobileConfigurationContract.validationTimeout / 1000);
            var showRatePopup = mobileConfigurationContract.showRatePopup;
            var autoPostAfterInterventions = mobileConfigurationContract.autoPostAfterInterventions;
            var units = mobileConfigurationContract.maxCartNum;
            // Unlike validationTimeout, this value is used as given with no division, and only a
            // missing value defaults to 15.
            var ticketTimeout = mobileConfigurationContract.postTicketTimeout ?? 15;

            // Defaults for omitted values: one cart, zero weight-warning items, no split bill,
            // rate popup shown, no auto-post.
            return new UserFlowConfiguration(isMultipleCartsSupported,
                units ?? 1,
                weightWarningItems ?? 0,
                allowSplitBill ?? false,
                validationTimeout,
                showRatePopup ?? true, 
                autoPostAfterInterventions ?? false,
                ticketTimeout);
        }
        
        private AdminConfiguration ConvertAdminConfiguration() {
            // Trust-level options are shown unless the response explicitly disables them; the
            // first constructor argument is always false.
            var showCustomerTrustLevelOptions = mobileConfigurationContract.showCustomerTrustLevel ?? true;
            return new AdminConfiguration(false, showCustomerTrustLevelOptions);
        }

        private HandHeldConfiguration ConvertHhdConfiguration() {
            var handHeldScannerModeConverter =  new HandHeldScannerModeConverter().convert(mobileConfigurationContract.defaultHandHeldScannerMode);
            var shouldUpdateHhdVersion = mobileConfigurationContract.shouldUpdateHhdVersion ?? false;
            // Heartbeat defaults to on, while version update and log upload default to off.
            var heartbeatEnabled = mobileConfigurationContract.heartbeatEnabled ?? true;
            var sendLogsToStorageEnabled = mobileConfigurationContract.sendLogsToStorageEnabled ?? false;
            var defaultHandHeldScannerMode = handHeldScannerModeConverter;
            var apkInstallationPath = mobileConfigurationContract.apkInstallationPath;
            // A missing maxLogSize becomes 500000.
            var maxLogSize = mobileConfigurationContract.maxLogSize ?? 500000;
    
            return new HandHeldConfiguration(shouldUpdateHhdVersion, heartbeatEnabled, sendLogsToStorageEnabled, defaultHandHeldScannerMode, apkInstallationPath, maxLogSize);
        }

        private PubSubConfiguration ConvertPubSubConfiguration() {
            return new PubSubConfigurationConverter().convert(mobileConfigurationContract.pubSubConnectionData);
        }

        /// <summary>
        /// Extension point for subclasses; the base version returns an empty extender that ignores
        /// the response.
        /// </summary>
        protected virtual AppConfigurationDataExtender ConvertDataExtender() {
            return new AppConfigurationDataExtender();
        }
    }
}
