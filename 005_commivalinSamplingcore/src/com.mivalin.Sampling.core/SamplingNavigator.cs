/*
 * Routes between the sampling views and clears shared model-inspector state before each move.
 * Entry points pick a target from two kinds of checks: whether the store-selection and options
 * steps are supported, and which model inspectors are already initialized. Each Navigate method
 * clears the scan cart and the selected signature, so those never carry over between views.
 */
using com.mivalin.Sampling.core.Contract;
using Shared;
using MivaLin;

namespace com.mivalin.Sampling.core
{
    public class SamplingNavigator : ISamplingNavigator
    {
        /// <summary>
        /// Picks the first supported step in order: store selection, then options, then item scan.
        /// With the skip options navigator, this reaches store selection.
        /// </summary>
        public void NavigateToInitialView()
        {
            if (SmartResolver.GetInstance<ISamplingStoreSelectionNavigator>().IsSupported())
                NavigateToStoreSelectionView();
            else if (SmartResolver.GetInstance<ISamplingOptionsNavigator>().IsSupported())
                NavigateToSamplingOptionsView();
            else
                NavigateToItemScanView();
        }

        /// <summary>
        /// Resumes from the deepest step whose model inspector is initialized, checking cart scan
        /// first and then the signature list, options and store selection. It falls back to the
        /// initial view when none is initialized.
        /// </summary>
        public void NavigateAsSampler()
        {
            if (SmartResolver.GetInstance<ISamplingScanCartModelInspector>().IsInitialized())
            {
                NavigateToScanWaveView();
                return;
            }

            var weightSignatureListModelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
            if (weightSignatureListModelInspector.IsInitialized())
            {
                if (weightSignatureListModelInspector.chosenItemWeightSignature != null)
                    NavigateToItemSamplesView();
                else
                    NavigateToItemScanView();
            }
            else if (SmartResolver.GetInstance<ISamplingOptionsModelInspector>()?.IsInitialized() ?? false)
                NavigateToSamplingOptionsView();
            else if (SmartResolver.GetInstance<IStoreSelectionModelInspector>().IsInitialized())
                NavigateToStoreSelectionView();
            else
                NavigateToInitialView();
        }

        /// <summary>
        /// The sampling lifecycle is reset before leaving. Admins return to the operator view;
        /// other users exit admin.
        /// </summary>
        public void QuitSampling()
        {
            SmartResolver.GetInstance<ISamplingLifecycleManager>().Reset();
            var userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
            var adminNavigatior = SmartResolver.GetInstance<IAdminNavigatior>();

            if (userLifecycleManager.IsAdmin())
                adminNavigatior.NavigateAsOperator();
            else
                adminNavigatior.ExitAdmin();
        }

        public void NavigateToStoreSelectionView()
        {
            // Leaving for store selection discards the signature list and options as well, because
            // a new store invalidates them.
            clearAll();
            SmartNavigator.Instance.Navigate<SamplingStoreSelectionViewModel>();
        }

        /// <summary>
        /// Clears the cart, the selected signature, the signature list and the options state
        /// without calling SmartNavigator; it is virtual, so subclasses can extend it.
        /// </summary>
        public virtual void NavigateToSamplingOptionsView()
        {
            SmartResolver.GetInstance<ISamplingScanCartModelInspector>().Clear();
            SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>().Clear();
            SmartResolver.GetInstance<IWeightSignatureListModelInspector>().Clear();
            SmartResolver.GetInstance<ISamplingOptionsModelInspector>()?.Clear();
        }

        public void NavigateToItemScanView()
        {
            // The signature list is kept here, unlike in clearAll, so a previously loaded list
            // survives going back to item scan.
            SmartResolver.GetInstance<ISamplingScanCartModelInspector>().Clear();
            SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>().Clear();
            SmartNavigator.Instance.Navigate<SamplingItemScanViewModel>();
        }

        public void NavigateToItemSamplesView()
        {
            SmartResolver.GetInstance<ISamplingScanCartModelInspector>().Clear();
            SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>().Clear();
            SmartNavigator.Instance.Navigate<SamplingItemSamplesViewModel>();
        }

        public void NavigateToScanWaveView()
        {
            SmartResolver.GetInstance<ISamplingScanCartModelInspector>().Clear();
            SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>().Clear();
            SmartNavigator.Instance.Navigate<SamplingScanWaveCartViewModel>();
        }

        /// <summary>
        /// Clears all four sampling inspectors; the options inspector is null-guarded as elsewhere.
        /// </summary>
        void clearAll()
        {
            SmartResolver.GetInstance<ISamplingScanCartModelInspector>().Clear();
            SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>().Clear();
            SmartResolver.GetInstance<IWeightSignatureListModelInspector>().Clear();
            SmartResolver.GetInstance<ISamplingOptionsModelInspector>()?.Clear();
        }
    }
}
