/*
 * Holds app-wide session state: fixed attributes given at construction, a replaceable mutable
 * attributes object, and the current device, user and configuration. Reset clears the user
 * lifecycle, drops the configuration and rebuilds the mutable attributes, carrying over the server
 * IP and the order-lookup skip flag. SaveState and RestoreState use one fixed sequence:
 * attributes, device, user, configuration, the user lifecycle manager, then the resolved
 * historical orders inspector. Because of that shared sequence, the two methods must change
 * together.
 */
using Shared.MivaLin.Model;

namespace Shared
{
    public class ApplicationLifecycleManager : IApplicationLifecycleManager, ISavedStateOwner
    {
        private UnmutableAttributes unmutableAttributes;
        private ApplicationAttributes mutableAttributes;
        private Device device;
        private AppUser appUser;
        private SmartAppConfiguration appConfiguration;
        private IUserLifecycleManager userLifecycleManager;

        public ApplicationLifecycleManager(UnmutableAttributes unmutableAttributes)
        {
            this.unmutableAttributes = unmutableAttributes;
            // Runs while mutableAttributes is still null, so the server IP comes from the
            // configuration flag and the skip flag starts false.
            ClearApplicationAttributes();
            // Resolved once here and reused by Reset, SaveState and RestoreState.
            userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
        }

        public UnmutableAttributes GetUnmutableAttributes()
        {
            return unmutableAttributes;
        }

        public ApplicationAttributes GetApplicationAttributes()
        {
            return mutableAttributes;
        }

        /// <summary>
        /// Replaces the attributes object instead of clearing its fields, so a reference obtained
        /// earlier from GetApplicationAttributes keeps the old values.
        /// </summary>
        public void ClearApplicationAttributes()
        {
            // The server IP survives a clear; the configuration flag is read only when there is no
            // previous object or its IP is null.
            string serverIp = mutableAttributes?.serverIp ?? SmartResolver.GetInstance<IConfigurationFlag>().ServerIp();
            bool shouldSkipOrderLookup = mutableAttributes?.shouldSkipOrderLookup ?? false;
            mutableAttributes = new ApplicationAttributes();
            mutableAttributes.serverIp = serverIp;
            mutableAttributes.shouldSkipOrderLookup = shouldSkipOrderLookup;
            // The banner flag is always reset, unlike the two carried-over values.
            mutableAttributes.didShowByobBanner = false;
        }

        public string GetServerIp()
        {
            return mutableAttributes.serverIp;
        }

        public void SetServerIp(string serverIp)
        {
            mutableAttributes.serverIp = serverIp;
        }

        public int GetSelectedLanguage()
        {
            return mutableAttributes.selectedLanguage;
        }

        public void SetSelectedLanguage(int index)
        {
            mutableAttributes.selectedLanguage = index;
        }

        public Device GetDevice()
        {
            return device;
        }

        public void SetDevice(Device device)
        {
            this.device = device;
        }

        public AppUser GetAppUser()
        {
            return appUser;
        }

        public void SetAppUser(AppUser appUser)
        {
            this.appUser = appUser;
        }

        public SmartAppConfiguration GetAppConfiguration()
        {
            return appConfiguration;
        }

        public void SetAppConfiguration(SmartAppConfiguration appConfiguration)
        {
            this.appConfiguration = appConfiguration;
            // Fills in default languages right after storing; a null configuration or general
            // section throws there, because neither is checked.
            applySupportedLanguagesChanges();
        }

        /// <summary>
        /// Mutates the stored configuration's general section in place: a null or empty
        /// supportedLanguages array is replaced by the flag's short language list, and a non-empty
        /// one is kept as is.
        /// </summary>
        private void applySupportedLanguagesChanges()
        {
            GeneralConfiguration generalConfiguration = appConfiguration.generalConfiguration;
            IConfigurationFlag configurationFlag = SmartResolver.GetInstance<IConfigurationFlag>();

            if (generalConfiguration.supportedLanguages == null || generalConfiguration.supportedLanguages.Length == 0)
            {
                generalConfiguration.setSupportedLenguages(configurationFlag.LanguagesShort());
            }
        }

        public void ClearAppConfiguration()
        {
            this.appConfiguration = null;
        }

        /// <summary>
        /// Because ClearApplicationAttributes keeps the server IP and skip flag, Reset does not
        /// undo SetServerIp.
        /// </summary>
        public void Reset()
        {
            userLifecycleManager?.Reset();
            ClearAppConfiguration();
            ClearApplicationAttributes();
        }

        public void SaveState(ISerializer serializer, int flags)
        {
            serializer.WriteSerializable(mutableAttributes, flags);
            serializer.WriteSerializable(device, flags);
            serializer.WriteSerializable(appUser, flags);
            serializer.WriteSerializable(appConfiguration, flags);
            userLifecycleManager.SaveState(serializer, flags);
            SmartResolver.GetInstance<IHistoricalOrdersModelInspector>().SaveState(serializer,flags);
        }

        /// <summary>
        /// Must read in exactly the order SaveState writes; the unmutable attributes are not saved
        /// and stay as given to the constructor.
        /// </summary>
        public void RestoreState(IDeserializer deserializer)
        {
            mutableAttributes = deserializer.ReadDeserializable<ApplicationAttributes>();
            device = deserializer.ReadDeserializable<Device>();
            appUser = deserializer.ReadDeserializable<AppUser>();
            appConfiguration = deserializer.ReadDeserializable<SmartAppConfiguration>();
            userLifecycleManager.RestoreState(deserializer);
            SmartResolver.GetInstance<IHistoricalOrdersModelInspector>().RestoreState(deserializer);
        }
    }
}
