/*
 * Drives the screen for one operator box. On first creation it initializes the box model inspector
 * and chains a live-weight fetch, then a live-image fetch. If the scale is unreachable, an error
 * alert appears, and dismissing it calls GoBack, which clears the inspector and returns to the box
 * list. Reboot and scale reset run their own handlers for the same box id and alert on success; a
 * reset also fetches the weight and image again.
 */
using System.Collections.Generic;
using Shared.MivaLin;

namespace Shared
{
    public class OperatorBoxViewModel : AdminMenuViewModel
    {
        /// <summary>
        /// BoxId must already hold the box to show, because every handler below is built from its
        /// string form.
        /// </summary>
        public IOperatorBoxModelInspector waveModelInspector { get; private set; }
        public ObservableAction finishAction = new ObservableAction();

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            
            waveModelInspector = SmartResolver.GetInstance<IOperatorBoxModelInspector>();
            // Skipping this when the inspector is already initialized keeps the stored weight and
            // image instead of fetching them again.
            if (!waveModelInspector.IsInitialized())
            {
                waveModelInspector.Initialize();

                GetLiveWeight();
            }
        }

        public void GetLiveWeight()
        {
            ExecuteGetLiveWeightActionHandler();
        }

        void ExecuteGetLiveWeightActionHandler()
        {
            IGetLiveWeightActionHandler getLiveWeightActionHandler = SmartResolver.GetInstance<IGetLiveWeightActionHandler>();
            getLiveWeightActionHandler.Initialize(waveModelInspector.BoxId.ToString());
            // The image is requested after the weight call ends with any outcome other than
            // ScaleUnreachable, so other kinds of failure still lead to an image request.
            ExecuteActionHandlerAsync(getLiveWeightActionHandler, true , (outcome) =>
            { 
                if (outcome == ActionHandlerOutcome.ScaleUnreachable)
                {
                    SmartException seSmartException = new SmartException(317, ExceptionLevel.Error, null,null);
                    // The alert's dismiss action calls GoBack, which leaves the screen and clears
                    // the inspector.
                    SmartPopup.Instance.Alert(seSmartException, null, () => GoBack());
                }   
                else
                {
                    ExecuteGetLiveImageActionHandler();
                }
            });
        }

        void ExecuteGetLiveImageActionHandler()
        {
            IGetLiveImageActionHandler liveImageActionHandler = SmartResolver.GetInstance<IGetLiveImageActionHandler>();
            liveImageActionHandler.Initialize(waveModelInspector.BoxId.ToString());
            ExecuteActionHandlerAsync(liveImageActionHandler, true , null);
        }

        public void RebootWaver()
        {
           var rebootWaverActionHandler = SmartResolver.GetInstance<IRebootWaverActionHandler>();
           rebootWaverActionHandler.Initialize(waveModelInspector.BoxId.ToString());
           ExecuteActionHandlerAsync(rebootWaverActionHandler, true, (outcome) =>
           {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    SmartPopup.Instance.Alert(new WaveRebootSuccessSmartException());
                }
            });
        }

        public void ResetScale()
        {
            var resetScaleActionHandler = SmartResolver.GetInstance<IResetScaleActionHandler>();
            resetScaleActionHandler.Initialize(waveModelInspector.BoxId.ToString());
            ExecuteActionHandlerAsync(resetScaleActionHandler, true, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    SmartPopup.Instance.Alert(new WaveRebootSuccessSmartException());
                    // Calling GetLiveWeight again also fetches the image, through the weight
                    // callback chain.
                    GetLiveWeight();
                }
            });
        }

        public byte[] GetLiveImage()
        { 
           return waveModelInspector.LiveImage;
        }

        public override List<MenuComponent> getMenuComponents()
        {
            return adminComponents;
        }

        public void GoBack()
        {
           // Clearing before navigating drops the weight and image and sets BoxId to -1 in the
           // shown inspector.
           waveModelInspector.Clear();
           SmartNavigator.Instance.Navigate<OperatorBoxListViewModel>();
           finishAction?.Invoke();
        }
        
    }
}
