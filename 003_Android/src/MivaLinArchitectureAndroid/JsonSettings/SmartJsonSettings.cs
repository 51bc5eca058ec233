/*
 * Builds the Newtonsoft.Json settings used to read and write polymorphic contract types,
 * registering one JsonSubTypes converter per base type. Each converter reads the "@c" property of
 * an incoming object and picks the concrete class whose registered tag matches. Because
 * SerializeDiscriminatorProperty is set, the converter also writes that tag back when serializing,
 * so payloads round-trip with their type. getSettings is the entry point, and every call creates
 * fresh settings and converter instances with nothing cached.
 */
using JsonSubTypes;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Json
{
    public class SmartJsonSettings: IJsonSettings
    {
        /// <summary>
        /// Virtual so a subclass can add or replace converters; apart from the seven converters,
        /// the returned settings keep Newtonsoft defaults.
        /// </summary>
        public virtual Newtonsoft.Json.JsonSerializerSettings getSettings()
        {
            Newtonsoft.Json.JsonSerializerSettings settings = new Newtonsoft.Json.JsonSerializerSettings();
            settings.Converters.Add(createInterventionSettings());
            settings.Converters.Add(createValidatorResultSettings());
            settings.Converters.Add(createScannedItemSettings());
            settings.Converters.Add(createOnlineScannedItemSettings());
            settings.Converters.Add(createLinkedScannedItemSettings());
            settings.Converters.Add(createDeviceSettings());
            settings.Converters.Add(createShopperSettings());
            return settings;
        }

        private Newtonsoft.Json.JsonConverter createInterventionSettings()
        {
            return JsonSubtypesConverterBuilder
                    .Of(typeof(AbstractInterventionResultContract), "@c")                    // type property is "@c"
                    .RegisterSubtype(typeof(AgeRestrictionApprovalInterventionResultContract), ".AgeRestrictionApprovalInterventionResult")
                    .RegisterSubtype(typeof(ScanningErrorsInterventionResultContract), ".ScanningErrorsInterventionResult")
                    .RegisterSubtype(typeof(ShoppingBagInterventionResultContract), ".ShoppingBagInterventionResult")
                    .RegisterSubtype(typeof(CustomerNotFoundInterventionResultContract), ".CustomerNotFoundInterventionResult")
                    .RegisterSubtype(typeof(ItemExpiredInterventionResultContract), ".ItemExpiredInterventionResult")
                    .RegisterSubtype(typeof(ItemNotFoundInterventionResultContract), ".ItemNotFoundInterventionResult")
                    .RegisterSubtype(typeof(ItemUnknownErrorInterventionResultContract), ".ItemUnknownErrorInterventionResult")
                    .RegisterSubtype(typeof(NotificationInterventionResultContract), ".NotificationInterventionResult")
                    .RegisterSubtype(typeof(OperatorApprovalInterventionResultContract), ".OperatorApprovalInterventionResult")
                    .RegisterSubtype(typeof(PackageInterventionResultContract), ".PackageInterventionResult")
                    .RegisterSubtype(typeof(ProblematicItemsInterventionResultContract), ".ProblematicItemsInterventionResult")
                    .RegisterSubtype(typeof(RiskyItemApprovalInterventionResultContract), ".RiskyItemApprovalInterventionResult")
                    .RegisterSubtype(typeof(SecurityTagRemovalInterventionResultContract), ".SecurityTagRemovalInterventionResult")
                    .RegisterSubtype(typeof(TrackedShopperInterventionResultContract), ".TrackedShopperInterventionResult")
                    .SerializeDiscriminatorProperty()
                    .Build();
        }

        /// <summary>
        /// Uses the same scheme for validator results: deserializing into ValidatorResultContract
        /// picks one of five subclasses by tag.
        /// </summary>
        private Newtonsoft.Json.JsonConverter createValidatorResultSettings()
        {
            return JsonSubtypesConverterBuilder
                    .Of(typeof(ValidatorResultContract), "@c")                    // type property is "@c"
                    .RegisterSubtype(typeof(GaussianValidatorResultContract), ".GaussianValidatorResult")
                    .RegisterSubtype(typeof(MissingValidatorResultContract), ".MissingValidatorResult")
                    .RegisterSubtype(typeof(ShoppingPatternsValidatorResultContract), ".ShoppingPatternsValidatorResult")
                    .RegisterSubtype(typeof(TrustLevelValidatorResultContract), ".TrustLevelValidatorResult")
                    .RegisterSubtype(typeof(WeightDataExtenderValidatorResultContract), ".WeightDataExtenderValidatorResult")
                    .SerializeDiscriminatorProperty()
                    .Build();
        }

        /// <summary>
        /// The base ScannedItemContract is registered for itself under '.ScannedItem', so a plain
        /// scanned item keeps its tag when written and is read back as the base class rather than a
        /// subclass.
        /// </summary>
        private Newtonsoft.Json.JsonConverter createScannedItemSettings()
        {
            return JsonSubtypesConverterBuilder
                    .Of(typeof(ScannedItemContract), "@c")                    // type property is "@c"
                    .RegisterSubtype(typeof(ScannedItemContract), ".ScannedItem")
                    .RegisterSubtype(typeof(OnlineScannedItemContract), ".OnlineScannedItem")
                    .RegisterSubtype(typeof(BundledScannedItemContract), ".BundledScannedItem")
                    .SerializeDiscriminatorProperty()
                    .Build();
        }

        /// <summary>
        /// Reuses the same three tag strings for the Simple contract family, so the class produced
        /// for a given tag depends on which base type the caller deserializes into.
        /// </summary>
        private Newtonsoft.Json.JsonConverter createOnlineScannedItemSettings()
        {
            return JsonSubtypesConverterBuilder
                    .Of(typeof(SimpleScannedItemContract), "@c")                    // type property is "@c"
                    .RegisterSubtype(typeof(SimpleScannedItemContract), ".ScannedItem")
                    .RegisterSubtype(typeof(OnlineSimpleScannedItemContract), ".OnlineScannedItem")
                    .RegisterSubtype(typeof(SimpleBundledScannedItemContract), ".BundledScannedItem")
                    .SerializeDiscriminatorProperty()
                    .Build();
        }

        /// <summary>
        /// Handles ItemErrorContract and three subclasses, with the base registered for itself
        /// under '.ItemErrorDto'. The tags end in either 'DTO' or 'Dto' and must stay spelled
        /// exactly as the JSON carries them.
        /// </summary>
        private Newtonsoft.Json.JsonConverter createLinkedScannedItemSettings()
        {
            return JsonSubtypesConverterBuilder
                    .Of(typeof(ItemErrorContract), "@c")                    // type property is "@c"
                    .RegisterSubtype(typeof(LinkedItemErrorContract), ".LinkedItemErrorDTO")
                    .RegisterSubtype(typeof(OnlineItemErrorContract), ".OnlineItemErrorDto")
                    .RegisterSubtype(typeof(MarkdownItemErrorContract), ".MarkdownItemErrorDTO")
                    .RegisterSubtype(typeof(ItemErrorContract), ".ItemErrorDto")
                    .SerializeDiscriminatorProperty()
                    .Build();
        }

        /// <summary>
        /// The tag '.IOSDevice' uses capital IOS while the class is IosDeviceContract; the tag
        /// string, not the class name, is what gets matched.
        /// </summary>
        private Newtonsoft.Json.JsonConverter createDeviceSettings()
        {
            return JsonSubtypesConverterBuilder
                    .Of(typeof(DeviceContract), "@c")                    // type property is "@c"
                    .RegisterSubtype(typeof(ZebraDeviceContract), ".ZebraDevice")
                    .RegisterSubtype(typeof(IosDeviceContract), ".IOSDevice")
                    .RegisterSubtype(typeof(AndroidDeviceContract), ".AndroidDevice")
                    .SerializeDiscriminatorProperty()
                    .Build();
        }

        /// <summary>
        /// The base here is Shopper rather than a contract type, so any value typed Shopper is
        /// resolved to ShopperContract or AnonymousShopperContract by its tag.
        /// </summary>
        private Newtonsoft.Json.JsonConverter createShopperSettings()
        {
            return JsonSubtypesConverterBuilder
                    .Of(typeof(Shopper), "@c")                    // type property is "@c"
                    .RegisterSubtype(typeof(ShopperContract), ".Shopper")
                    .RegisterSubtype(typeof(AnonymousShopperContract), ".AnonymousShopper")
                    .SerializeDiscriminatorProperty()
                    .Build();
        }
    }
}
