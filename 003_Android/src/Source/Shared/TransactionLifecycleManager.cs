/*
 * Holds order, shopper, barcode and flag state for a transaction, split between a customer
 * inspector and an operator inspector. The active inspector is chosen by the user type and serves
 * most reads and writes. Some id-matched setters refresh whichever inspector holds the same order
 * or shopper, so both copies stay in step. SaveState and RestoreState write and read the user
 * type, a data flag and then the inspector states in the same fixed order.
 */
using System;
using System.Collections.Generic;
using com.mivalin.client.api;
using com.mivalin.devices.api;

using static com.mivalin.client.api.Serializable;

namespace Shared
{
	public class TransactionLifecycleManager : ITransactionLifecycleManager
	{
		/// <summary>
		/// Starts at the enum's default value until SetUserType or RestoreState assigns it.
		/// </summary>
		LifecycleUserType userType;

		ICustomerTransactionModelInspector customerTransactionModelInspector;
		IOperatorTransactionModelInspector operatorTransactionModelInspector;
		ITransactionModelInspectorBase transactionModelInspector;

		public TransactionLifecycleManager()
		{
			customerTransactionModelInspector = createCustomerTransactionModelInspector();
			operatorTransactionModelInspector = createOperatorTransactionModelInspector();
			// The customer inspector is active until SetUserType switches to Operator.
			transactionModelInspector = customerTransactionModelInspector;
		}

		protected virtual ICustomerTransactionModelInspector createCustomerTransactionModelInspector()
		{
			return new CustomerTransactionModelInspector();
		}

		protected virtual IOperatorTransactionModelInspector createOperatorTransactionModelInspector()
		{
			return new OperatorTransactionModelInspector();
		}

		#region Order Accessors

		public SmartOrder GetSmartOrder()
		{
			return transactionModelInspector.GetSmartOrder();
		}

		/// <summary>
		/// In Operator mode the customer copy is also updated when ids match: if the customer
		/// inspector holds order 42 and order 42 arrives, both inspectors get it. A null order
		/// skips that check but is still set on the active inspector.
		/// </summary>
		public void SetSmartOrder(SmartOrder smartOrder)
		{
			if (smartOrder != null)
			{
				var customerOrder = customerTransactionModelInspector.GetSmartOrder();

				if (userType == LifecycleUserType.Operator && customerOrder != null &&
				    customerOrder.id == smartOrder.id)
				{
					customerTransactionModelInspector.SetSmartOrder(smartOrder);
				}
			}

			// The "None" fallback lets the log line show a missing current or new order.
			var oldOrderId = transactionModelInspector.GetSmartOrder()?.id.ToString() ?? "None";
			var newOrderId = smartOrder?.id.ToString() ?? "None";

            SmartLogger.info(GetType().Name, $"Setting new order - current order id is {oldOrderId}, new order id is {newOrderId}");

			transactionModelInspector.SetSmartOrder(smartOrder);
		}

		/// <summary>
		/// Replaces the order in each inspector whose current order has this id. An inspector with
		/// no order, or with a different id, is left alone.
		/// </summary>
		public void SetSmartOrderForId(SmartOrder smartOrder, long orderId)
		{
			long? currentCustomerOrderId = customerTransactionModelInspector.GetSmartOrder()?.id;
			long? currentOperatorOrderId = operatorTransactionModelInspector.GetSmartOrder()?.id;

			if (currentCustomerOrderId != null && currentCustomerOrderId == orderId)
			{
				customerTransactionModelInspector.SetSmartOrder(smartOrder);
			}
			if (currentOperatorOrderId != null && currentOperatorOrderId == orderId)
			{
				operatorTransactionModelInspector.SetSmartOrder(smartOrder);
			}
		}

		#endregion


		#region Shopper Accessors

		public Shopper GetShopper()
		{
			return transactionModelInspector.GetShopper();
		}

		public void SetShopper(Shopper shopper)
		{
			transactionModelInspector.SetShopper(shopper);
		}

		public SmartBUConfiguration GetBUConfiguration()
		{
			return transactionModelInspector.GetBUConfiguration();
		}

		/// <summary>
		/// A null id returns at once. Otherwise each inspector whose current shopper id matches
		/// gets the new shopper.
		/// </summary>
		public void SetShopperForId(Shopper shopper, long? shopperId)
		{
			if (shopperId == null)
				return;

			long? currentCustomerShopperId = customerTransactionModelInspector.GetShopper()?.id;
			long? currentOperatorShopperId = operatorTransactionModelInspector.GetShopper()?.id;

			if (currentCustomerShopperId != null && currentCustomerShopperId == shopperId)
			{
				customerTransactionModelInspector.SetShopper(shopper);
			}
			if (currentOperatorShopperId != null && currentOperatorShopperId == shopperId)
			{
				operatorTransactionModelInspector.SetShopper(shopper);
			}
		}

		#endregion


		#region User Type

		/// <summary>
		/// Switching to Customer clears the operator inspector before reactivating the customer
		/// one. Switching to Operator keeps the customer data. A value that is neither case still
		/// updates userType but leaves the active inspector unchanged.
		/// </summary>
		public void SetUserType(LifecycleUserType type)
		{
			if (userType != type)
			{
				switch (type)
				{
					case LifecycleUserType.Customer:
						operatorTransactionModelInspector.Clear();
						transactionModelInspector = customerTransactionModelInspector;
						break;

					case LifecycleUserType.Operator:
						transactionModelInspector = operatorTransactionModelInspector;
						break;

					default:
						break;
				}

				userType = type;
			}
		}

		#endregion

		#region Customer Hooks / Accessors

		/// <summary>
		/// Wave barcode state is always read from and written to the customer inspector, whatever
		/// the user type.
		/// </summary>
		public string GetScannedWaveBarcode()
		{
			return customerTransactionModelInspector.GetScannedWaveBarcode();
		}

		public void SetScannedWaveBarcode(string barcode)
		{
			customerTransactionModelInspector.SetScannedWaveBarcode(barcode);
		}

		public void ClearScannedWaveBarcode()
		{
			customerTransactionModelInspector.ClearScannedWaveBarcode();
		}

		#endregion


		#region Action Hooks / Accessors

		#region Barcode

		public SmartBarcode GetLastScannedBarcode()
		{
			return transactionModelInspector.GetLastScannedBarcode();
		}

		public void SetLastScannedBarcode(SmartBarcode barcode)
		{
			// A null barcode, or one with empty Data, clears the stored barcode instead of storing
			// it.
			if (barcode == null || string.IsNullOrEmpty(barcode.Data))
			{
				ClearLastScannedBarcode();
				return;
			}
			transactionModelInspector.SetLastScannedBarcode(barcode);
		}

		public void ClearLastScannedBarcode()
		{
			transactionModelInspector.ClearLastScannedBarcode();
		}
		#endregion


		public long? GetLastScannedItemId()
		{
			return transactionModelInspector.GetLastScannedItemId();
		}

		public void SetLastScannedItemId(long? scannedItemId)
		{
			transactionModelInspector.SetLastScannedItemId(scannedItemId);
		}

		public void ClearLastScannedItemId()
		{
			transactionModelInspector.ClearLastScannedItemId();
		}


		public List<ScannedItem> GetKnownScannedItems()
		{
			return transactionModelInspector.GetKnownScannedItems();
		}
		
		public void SetKnownScannedItems(List<ScannedItem> knownScannedItems)
		{
			transactionModelInspector.SetKnownScannedItems(knownScannedItems);
		}

		public void ClearKnownScannedItems()
		{
			transactionModelInspector.ClearKnownScannedItems();
		}

		#endregion


		#region Flags / Accessors

		public bool HideScanCartBackButton {
			get => transactionModelInspector.HideScanCartBackButton;
			set => transactionModelInspector.HideScanCartBackButton = value;
		}

		public bool DidAnimateSwipeFirstRow {
			get => transactionModelInspector.DidAnimateSwipeFirstRow;
			set => transactionModelInspector.DidAnimateSwipeFirstRow = value;
		}

		public bool DidShowWifiPopup {
			get => transactionModelInspector.DidShowWifiPopup;
			set => transactionModelInspector.DidShowWifiPopup = value;
		}

		public bool SplitBill {
			get => transactionModelInspector.SplitBill;
			set => transactionModelInspector.SplitBill = value;
		}

		public bool DidChooseBagsInCurrentOrder {
			get => transactionModelInspector.DidChooseBagsInCurrentOrder;
			set => transactionModelInspector.DidChooseBagsInCurrentOrder = value;
		}

		/// <summary>
		/// Stored on this manager and not on an inspector, so it survives user-type switches; only
		/// Reset sets it back to false.
		/// </summary>
		public bool LastActionWasOffline { get; set; }

		#endregion


		#region Reset

		public void ResetOperator()
		{
			operatorTransactionModelInspector.Clear();
		}

		/// <summary>
		/// Going back to Customer mode first clears the operator inspector through SetUserType.
		/// Both inspectors and the resolved order-validation inspector are then cleared.
		/// </summary>
		public void Reset()
		{
			SetUserType(LifecycleUserType.Customer);
			customerTransactionModelInspector.Clear();
			operatorTransactionModelInspector.Clear();
			SmartResolver.GetInstance<IOrderValidationModelInspector>().clear(); 
			LastActionWasOffline = false;
		}

		#endregion


		#region ISavedStateOwner

		public void SaveState(ISerializer serializer, int flags)
		{
			// The stream is the user type, then a boolean. If that boolean is true, the operator
			// state follows when in Operator mode, and the customer state always follows.
			serializer.WriteEnum(userType);

			// Data is skipped only when the customer inspector is uninitialized and there is no
			// initialized operator inspector in Operator mode.
			bool needsData = customerTransactionModelInspector.IsInitialized()
			                 || (userType == LifecycleUserType.Operator
			                     && operatorTransactionModelInspector.IsInitialized());
			serializer.WriteBoolean(needsData);

			if (needsData)
			{
				if (userType == LifecycleUserType.Operator)
				{
					operatorTransactionModelInspector.SaveState(serializer, flags);
					transactionModelInspector = operatorTransactionModelInspector;
				}
				else
				{
					// Saving in Customer mode clears any operator data as a side effect.
					operatorTransactionModelInspector.Clear();
				}

				customerTransactionModelInspector.SaveState(serializer, flags);
			}
		}

		public void RestoreState(IDeserializer deserializer)
		{
			// The active inspector is picked from the saved type before any data is read.
			userType = deserializer.ReadEnum<LifecycleUserType>();
			transactionModelInspector = userType == LifecycleUserType.Operator
				? (ITransactionModelInspectorBase)operatorTransactionModelInspector
				: customerTransactionModelInspector;

			// The reads must mirror SaveState exactly: operator state only for Operator, then
			// customer state, or the stream misaligns.
			if(deserializer.ReadBoolean())
			{
				if (userType == LifecycleUserType.Operator)
				{
					transactionModelInspector = operatorTransactionModelInspector;
					operatorTransactionModelInspector.RestoreState(deserializer);
				}
				customerTransactionModelInspector.RestoreState(deserializer);
			}
		}

		#endregion
	}
}
