/*
 * Picks the action handler that removes a scanned item from an order, initializes it, and hands it
 * to the caller's executeActionHandlerAction along with showHud. Department items go to the
 * department delete handler and bundled items to the bundle handler. Anything else, including a
 * null item, goes to the multiple-items remover with the single barcode parameters. The execute
 * helpers only resolve and initialize a handler; running it is left to the delegate. The same
 * callback goes to the handler's Initialize and again, null-checked, as the completion action.
 */
using System;
using System.Collections.Generic;

using MivaLin.ServiceAgent;
using Shared.MivaLin.Model;

namespace Shared
{
	public class DeleteScannedItem: IDeleteScannedItem
	{
		public void Initialize(long orderId, ScannedItem scannedItem, BarcodeParameters barcodeParameters, bool deleteAll, bool showHud, Action<ActionHandlerOutcome> callback, Action<IActionHandlerBase, bool,Action<ActionHandlerOutcome>> executeActionHandlerAction)
		{
			IActionHandlerBase actionHandler = null;

			// The department type is tested first, so a bundled item typed DEPARTMENT takes the
			// department path.
			if (scannedItem != null && scannedItem.type == ScannedItemType.DEPARTMENT)
			{
                actionHandler = executeDeleteDepartmentActionHandler(orderId, scannedItem, barcodeParameters.entryMethod, callback);
			}
			else if (scannedItem != null && scannedItem is BundledScannedItem)
			{
				actionHandler = executeDeleteBundleActionHandler(scannedItem as BundledScannedItem, callback);
			}
			else
			{
				actionHandler = executeDeleteItemActionHandler(orderId, barcodeParameters, deleteAll, callback);	
			}				
			
			executeActionHandlerAction(actionHandler, showHud, (ActionHandlerOutcome outcome) =>
			{
				if (callback != null)
				{	
					callback(outcome);
				}
			});	
		}

		private IActionHandlerBase executeDeleteItemActionHandler(long orderId, BarcodeParameters barcodeParameters, bool removeAll, Action<ActionHandlerOutcome> callback)
		{
			var actionHandler = SmartResolver.GetInstance<IRemoveMultipleItemsActionHandler>();

			// Wraps the single barcode in a list, as the multi-item handler expects.
			actionHandler.Initialize(orderId, new List<BarcodeParameters>{barcodeParameters}, removeAll, callback);

			return actionHandler;
		}

		private IActionHandlerBase executeDeleteDepartmentActionHandler(long orderId, ScannedItem scannedItem, BarcodeEntryMethod entryMethod, Action<ActionHandlerOutcome> callback)
		{
			var actionHandler = SmartResolver.GetInstance<IDeleteDepartmentItemActionHandler>();

			actionHandler.Initialize(orderId, scannedItem, entryMethod, callback);

			return actionHandler;
		}

		private IActionHandlerBase executeDeleteBundleActionHandler(BundledScannedItem bundle, Action<ActionHandlerOutcome> callback)
		{
			var actionHandler = SmartResolver.GetInstance<IDeleteBundleActionHandler>();

			actionHandler.Initialize(bundle, callback);

			return actionHandler;
		}
	}
}
