/*
 * Carries the app configuration: supported languages, currencies and cart types, the weight unit,
 * timeouts, logging and scanner settings, and pub/sub connection data. Every value-type setting is
 * nullable, so an absent setting can be told apart from false or zero, and callers must choose
 * their own fallback.
 */
using Shared.MivaLin.Contracts.Model;
using                Shared.MivaLin.Contracts.Model.App;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Responses
{
    public class MobileConfigurationResponse : BaseResponse
    {
        public List<LanguageContract> supportedLanguages { get; set; }
        public List<CurrencyContract> supportedCurrencies { get; set; }

        public int? maxCartNum { get; set; }
        public List<CartTypeContract> supportedCartTypes { get; set; }

        /// <summary>
        /// Unit of measure for weight
        /// </summary>
        public UnitOfMeasureContract? weightUOM { get; set; }

        public long? validationTimeout { get; set; }
        public bool? shouldLogRequestResponse { get; set; }
        public bool? autoPostAfterInterventions { get; set; }
        public bool? showCustomerTrustLevel { get; set; }
        public bool? showRatePopup { get; set; }
        public bool? shouldUpdateHhdVersion { get; set; }
        public bool? allowSplitBill { get; set; }
        public int? weightWarningItems { get; set; }
        public bool? useOwnPackages { get; set; }

        /// <summary>
        /// pubSubConnectionData, apkInstallationPath and the lists are reference types and may be
        /// null as well.
        /// </summary>
        public PubSubConfigurationDataContract pubSubConnectionData { get; set; }
        public bool? shouldRemoveCheckDigit { get; set; }
        public bool? heartbeatEnabled { get; set; }
        public bool? sendLogsToStorageEnabled { get; set; }
        public int? postTicketTimeout { get; set; }

        /// <summary>
        /// Null leaves the scanner mode unset, which is distinct from every enum value.
        /// </summary>
        public HandHeldScannerModeContract? defaultHandHeldScannerMode { get; set; }
        public string apkInstallationPath { get; set; }
        public int? maxLogSize { get; set; }
    }
}
