/*
 * Backs the sampling options admin menu. On creation it resolves and initializes the options
 * inspector. A chosen WiFi scale starts the remote scale chooser; any other option is stored in
 * the inspector before navigating forward. It also builds the title from the selected store name
 * and sends back presses to the options navigator.
 */
using System.Collections.Generic;
using Shared;
using com.mivalin.Sampling.core;
using Shared.MivaLin;

namespace com.mivalin.Sampling.MobileScale.core
{
    public class SamplingOptionsViewModel : AdminMenuViewModel
    {
        private readonly string cacherIpAddressKey = "MivalinSampling_SavedIpAddress";
        private ISamplingOptionsModelInspector samplingOptionsModelInspector;

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            // The inspector is resolved only here, so SampleOptionSelected depends on OnViewCreate
            // having run first for any non-WiFi option.
            samplingOptionsModelInspector = SmartResolver.GetInstance<ISamplingOptionsModelInspector>();
            samplingOptionsModelInspector.Initialize();
        }

        public void SampleOptionSelected(AddSampleOptionType addSampleOptionType)
        {
            // The WiFi choice is not stored here. Instead, the chooser gets a callback that passes
            // each action to InvokeOnMainThread with true.
            if (addSampleOptionType == AddSampleOptionType.wifiScale)
            {
                SmartResolver.GetInstance<IRemoteScaleChooser>().Initialize((action) =>
                {
                    InvokeOnMainThread(action, true);
                });
            }
            else
            {
                samplingOptionsModelInspector.AddSampleOptionType = addSampleOptionType;
                SmartResolver.GetInstance<ISamplingOptionsNavigator>().NavigateForeward();
            }
        }

        public string getTitle()
        {
            // If the resolved inspector is null, the null-conditional access makes storeName null
            // as well.
            var storeName = SmartResolver.GetInstance<IStoreSelectionModelInspector>()?.selectedStoreName;
            var title = LanguageUtils.LocalizedString("sampling");
            if (!string.IsNullOrEmpty(storeName))
            {
                // For a store named North the title becomes the localized sampling text followed
                // by " / North"; a null or empty name leaves the localized text alone.
                title = title + " / " + storeName;
            }
            return title;
        }

        public string getStoreName()
        {
            return SmartResolver.GetInstance<IStoreSelectionModelInspector>()?.selectedStoreName;
        }

        public void OnBackPressed()
        {
            SmartResolver.GetInstance<ISamplingOptionsNavigator>().NavigateBack();
        }

        public override List<MenuComponent> getMenuComponents()
        {
            // The menu shows only the admin components held by the base class.
            return adminComponents;
        }
    }
}
