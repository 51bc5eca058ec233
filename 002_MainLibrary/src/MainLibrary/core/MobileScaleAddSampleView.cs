/*
 * Binds a sample-entry view to a remote scale. On attach it subscribes to four observable values
 * of the scale and forwards each one to an abstract setter that a subclass implements. On detach
 * it unsubscribes them and stops the scale. It also serves the dots menu: it offers a single Reset
 * entry for Bluetooth scales and passes a Reset click to the scale.
 */
using System.Collections.Generic;
using Shared;
using Shared.MivaLin;

namespace com.mivalin.Sampling.MobileScale.core
{
    public abstract class MobileScaleAddSampleView : IAddSampleView, IDotsMenuDelegate
    {
        public IAddSampleViewDelegate viewDelegate { get; set; }
        /// <summary>
        /// A subclass sets this field. It is dereferenced in attach, detach and every menu method,
        /// so it must be non-null before any of them runs.
        /// </summary>
        protected IRemoteScaleSampler remoteScale;

        /// <summary>
        /// These handles are kept from registration so that OnDetachedFromWindow can unregister the
        /// same observer instances.
        /// </summary>
        private Observer<bool> weightTextStyleObserver;
        private Observer<bool> enableConfirmObserver;
        private Observer<string> weightTextObserver;
        private Observer<string> confirmButtonTextKeyObserver;

        protected abstract void SetWeightTextStyle(bool isError);
        protected abstract void SetConfiramationEnabled(bool enabled);
        protected abstract void SetWeightText(string text);
        protected abstract void SetConfirmButtonText(string key);

        public virtual void OnAttachedToWindow()
        {
            // Each observer is built with the value's current Get() result and a callback that
            // passes updates to the matching abstract setter.
            weightTextStyleObserver = remoteScale.IsErrorText.RegisterObserver(new Observer<bool>(remoteScale.IsErrorText.Get(), (isError) =>
            {
                SetWeightTextStyle(isError);
            }));
            enableConfirmObserver = remoteScale.EnableConfirmation.RegisterObserver(new Observer<bool>(remoteScale.EnableConfirmation.Get(), (enabled) =>
            {
                SetConfiramationEnabled(enabled);
            }));
            weightTextObserver = remoteScale.FormattedWeight.RegisterObserver(new Observer<string>(remoteScale.FormattedWeight.Get(), (text) =>
            {
                SetWeightText(text);
            }));
            confirmButtonTextKeyObserver = remoteScale.ConfirmButtonTextKey.RegisterObserver(new Observer<string>(remoteScale.ConfirmButtonTextKey.Get(), (key) =>
            {
                SetConfirmButtonText(key);
            }));
        }

        /// <summary>
        /// Must run after OnAttachedToWindow, because it unregisters the observers stored there
        /// before stopping the scale.
        /// </summary>
        public virtual void OnDetachedFromWindow()
        {
            remoteScale.IsErrorText.UnregisterObserver(weightTextStyleObserver);
            remoteScale.EnableConfirmation.UnregisterObserver(enableConfirmObserver);
            remoteScale.FormattedWeight.UnregisterObserver(weightTextObserver);
            remoteScale.ConfirmButtonTextKey.UnregisterObserver(confirmButtonTextKeyObserver);
            remoteScale.Stop();
        }
            
        public List<DotsMenuComponent> GetMenuComponents()
        {
            List<DotsMenuComponent> components = new List<DotsMenuComponent>();
            // Only a BluetoothScaleSampler gets a Reset entry; any other scale gets an empty list.
            if (remoteScale is BluetoothScaleSampler)
            {
                components.Add(DotsMenuComponent.Reset);
            }
            return components;
        }

        public bool ShouldDoAction(DotsMenuComponent component)
        {
            // Any component other than Reset is allowed; Reset is allowed only while the scale's
            // EnableReset is true.
            return component != DotsMenuComponent.Reset || remoteScale.EnableReset;
        }

        public bool MenuComponentClicked(DotsMenuComponent component)
        {
            // Returns true when it handled the click, which happens only for Reset, and false for
            // any other component.
            if (component == DotsMenuComponent.Reset)
            {
                remoteScale.ResetScale();
                return true;
            }
            return false;
        }
    }
}
