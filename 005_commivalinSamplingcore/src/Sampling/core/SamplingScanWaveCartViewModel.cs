/*
 * Drives the screen where a scanned cart gets its wave weight and is saved. On creation it copies
 * the cart held by the shared weight-signature inspector into the cart inspector. A barcode scan
 * pauses the scanner, runs the box-weight action handler asynchronously, and resumes scanning when
 * that finishes. Saving sets the cart's type and weight, sends it through the save handler and, on
 * success, leaves through OnBackPressed, which clears the cart state before navigating to the item
 * scan screen.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.api;
using Shared;
using Shared.MivaLin.Model;

namespace com.mivalin.Sampling.core
{
	public class SamplingScanWaveCartViewModel : AdminMenuViewModel
	{
		/// <summary>
		/// The setter is private, so only OnViewCreate assigns it; the public getter lets the view
		/// bind to the cart state.
		/// </summary>
		public ISamplingScanCartModelInspector samplingScanCartModelInspector { get; private set; }
		private IWeightSignatureListModelInspector weightSignatureListModelInspector;
		public Action onBackNavigation;

		public override void OnViewCreate()
		{
			base.OnViewCreate();
			// The shared inspector must be resolved first because SetCart below reads its
			// scannedCart, and Initialize runs before SetCart fills the fields.
			weightSignatureListModelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
			samplingScanCartModelInspector = SmartResolver.GetInstance<ISamplingScanCartModelInspector>();
			samplingScanCartModelInspector.Initialize();
			samplingScanCartModelInspector.SetCart(weightSignatureListModelInspector.scannedCart);
		}

		public void DidScanBarcode(SmartBarcode barcode)
		{
			// Pausing stops further scans while the weight request is in flight;
			// getWaveWeightCallbackFinish resumes the scanner afterwards.
			SmartResolver.GetInstance<IScannerManager>().Pause();
			this.GetWeightFromWave(barcode.Data);
		}

		private void GetWeightFromWave(string barcode)
		{
			this.ExecuteGetWeightFromBoxActionHandler(barcode);
		}

		private void ExecuteGetWeightFromBoxActionHandler(string barcode)
		{
			IGetWeightFromBoxActionHandler actionHandler = SmartResolver.GetInstance<IGetWeightFromBoxActionHandler>();
			actionHandler.Initialize(barcode);
			this.ExecuteActionHandlerAsync(actionHandler, true, getWaveWeightCallbackFinish);
		}

		private void getWaveWeightCallbackFinish(ActionHandlerOutcome outcome)
		{
			// Only an exception outcome shows an alert; other outcomes pass silently.
			if (outcome == ActionHandlerOutcome.exception)
			{
				SmartPopup.Instance.Alert(new SmartException(99903, default(ExceptionLevel), null, null));
			}
			// Runs for every outcome, so the scanner does not stay paused after a failed request.
			SmartResolver.GetInstance<IScannerManager>().Resume(true);
		}


		public void saveCart(ChosenCartType chosenCartType)
		{
			CartType cartType;
			switch (chosenCartType)
			{
				case ChosenCartType.Cart:
					cartType = CartType.Cart;
					break;
				case ChosenCartType.basket:
					cartType = CartType.basket;
					break;
				// Any other chosen value keeps the cart's existing type or falls back to the first
				// configured type.
				default: 
					cartType = getDefualtCartType();
					break;
			}
			
			weightSignatureListModelInspector.scannedCart.type = cartType;
			// Overwrites the cart's stored weight with the wave weight held by the cart inspector,
			// not the weight the cart was loaded with.
			weightSignatureListModelInspector.scannedCart.weight = samplingScanCartModelInspector.scannedWaveWeight;

			this.executeSaveCartActionHandlerAsync(new[] { weightSignatureListModelInspector.scannedCart });
		}

		private void executeSaveCartActionHandlerAsync(Cart[] carts)
		{
			ISaveCartSampleActionHandler actionHandler = SmartResolver.GetInstance<ISaveCartSampleActionHandler>();
			actionHandler.initialize(carts);
			this.ExecuteActionHandlerAsync(actionHandler, true, (ActionHandlerOutcome outcome) =>
			{
				// Only success leaves the screen; any other outcome keeps the user here with the
				// cart unchanged.
				if (outcome == ActionHandlerOutcome.success)
					OnBackPressed();
			});
		}
		
		/// <summary>
		/// Example: a cart whose type is null with supported types [basket, Cart] resolves to
		/// basket, while a cart already typed Cart keeps Cart.
		/// </summary>
		private CartType getDefualtCartType()
		{
			CartType? cartType = weightSignatureListModelInspector.scannedCart.type;
			if (cartType == null)
			{
				cartType = SmartResolver.GetInstance<ICartTypesConfiguration>().SupportedCartTypes[0];
			}
			return cartType.Value;
		}

		
		public void OnBackPressed()
		{
			// The listener is invoked first, then the cart inspector is reset so the next visit
			// starts from zero weights and cleared flags.
			this.onBackNavigation?.Invoke();
			this.samplingScanCartModelInspector.Clear();
			SmartNavigator.Instance.Navigate<SamplingItemScanViewModel>();
		}

		public override List<MenuComponent> getMenuComponents()
		{
			List<MenuComponent> menuComponents = this.adminComponents;
			menuComponents.Add(MenuComponent.Logout);
			return menuComponents;
		}
	}
}
