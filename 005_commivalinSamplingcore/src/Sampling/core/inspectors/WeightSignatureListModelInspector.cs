/*
 * Shared state for the weight-signature scan flow: the historical list of item signatures, the
 * scanned item's signature, a chosen signature, a barcode for an unattached sample, and the
 * scanned cart. Action handlers and view models write these through setters that raise change
 * notifications. SyncWeightSignaturesWithSamples copies the sample inspector's current statistics,
 * converted from grams to pounds, into the scanned header and into the matching historical entry.
 * It then adds or drops that historical entry depending on whether the current operator has a
 * sample. Clear and the save/restore pair handle all five fields.
 */
using System.Collections.Generic;
using com.mivalin.devices.api;
using Shared;
using Shared.MivaLin.Views.Converters;

namespace com.mivalin.Sampling.core
{
	public class WeightSignatureListModelInspector : BaseLifecycleModelInspector, IWeightSignatureListModelInspector
	{
		/// <summary>
		/// May be null until assigned or after Clear, which is why callers below use ?. and create
		/// the list on demand.
		/// </summary>
		private List<ItemWeightSignatureHeader> _weightSignatures;
		public List<ItemWeightSignatureHeader> weightSignatures
		{
			get
			{
				return _weightSignatures;
			}

			set
			{
				_weightSignatures = value;
				RaisePropertyChanged(() => weightSignatures);					
			}
		}

		private ItemWeightSignatureHeader _scannedItemWeightSignature;
		public ItemWeightSignatureHeader scannedItemWeightSignature
		{
			get
			{
				return _scannedItemWeightSignature;
			}

			set
			{
				_scannedItemWeightSignature = value;
				// The object passed in is modified: a header with a null or empty id loses its
				// description before listeners are notified.
				if (value != null && string.IsNullOrEmpty(value.id))
					value.description = null;
				
				RaisePropertyChanged(() => scannedItemWeightSignature);
			}
		}

		private ItemWeightSignatureHeader _chosenItemWeightSignature;
		public ItemWeightSignatureHeader chosenItemWeightSignature
		{
			get
			{
				return _chosenItemWeightSignature;
			}

			set
			{
				_chosenItemWeightSignature = value;
				RaisePropertyChanged(() => chosenItemWeightSignature);
			}
		}

		private string _unattachedSampleBarcode;
		public string unattachedSampleBarcode
		{
			get
			{
				return _unattachedSampleBarcode;
			}

			set
			{
				_unattachedSampleBarcode = value;
				RaisePropertyChanged(() => unattachedSampleBarcode);					
			}
		}
		
		private Cart _scannedCart;
		public Cart scannedCart
		{
			get
			{
				return _scannedCart;
			}

			set
			{
				_scannedCart = value;
				RaisePropertyChanged(() => scannedCart);
			}
		}

		public void SyncWeightSignaturesWithSamples()
		{
			ISelectedItemWeightSignatureModelInspector itemSamplesModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();
			
			// Only updates the scanned header when its id matches the item whose samples the
			// samples inspector currently holds.
			if(scannedItemWeightSignature != null && scannedItemWeightSignature.id == itemSamplesModelInspector.itemId)
			{
				scannedItemWeightSignature.stdDev = pounds(itemSamplesModelInspector.STD);
				scannedItemWeightSignature.avgWeight = pounds(itemSamplesModelInspector.AverageWeight);
				scannedItemWeightSignature.validSamplesCount = itemSamplesModelInspector.NumberOfSamples;
				
				// The header's fields were changed in place, so assigning it to itself reruns the
				// setter to raise the notification and reapply the description rule.
				scannedItemWeightSignature = scannedItemWeightSignature; 
			}

			// Null when the list is null or no entry has the sampled item's id.
			ItemWeightSignatureHeader itemWeightSignatureFromHistoricalList = _weightSignatures?.Find(ws => ws.id == itemSamplesModelInspector.itemId);

			if (itemWeightSignatureFromHistoricalList != null)
			{
				itemWeightSignatureFromHistoricalList.stdDev = pounds(itemSamplesModelInspector.STD);
				itemWeightSignatureFromHistoricalList.avgWeight = pounds(itemSamplesModelInspector.AverageWeight);
				itemWeightSignatureFromHistoricalList.validSamplesCount = itemSamplesModelInspector.NumberOfSamples;

				// The entry exists in the list, so after its statistics are refreshed it may need
				// to be dropped.
				removeScannedItemFromHistoricalSignatures(itemWeightSignatureFromHistoricalList);
			}
			else if(scannedItemWeightSignature != null)
			{
				addScannedItemToHistoricalSignatures();
			}
		}

		// the samples screen's average and deviation are in grams, the scan screen's headers in pounds
		private static double pounds(double grams)
		{
			return new WeightConverter().ConvertToLb(grams, UnitOfMeasure.Gr);
		}

		private void addScannedItemToHistoricalSignatures()
		{
			ISelectedItemWeightSignatureModelInspector itemSamplesModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();

			// Without samples, no entry is added.
			if (itemSamplesModelInspector.Samples == null)
				return;

			long? operatorId = SmartResolver.GetInstance<IUserLifecycleManager>().GetOpertorId();
			ItemWeightSignatureHeader newItemWeightSignature = new ItemWeightSignatureHeader();

			// An entry is added only if one sample has a samplerId equal to the current operator's
			// id and the item has both an id and a description; a null operator id matches no
			// sample.
			if (itemSamplesModelInspector.Samples.Find(sample => sample.samplerId.HasValue && sample.samplerId == operatorId) != null && !string.IsNullOrEmpty(itemSamplesModelInspector.itemId) && !string.IsNullOrEmpty(itemSamplesModelInspector.ItemDescription))
			{
				newItemWeightSignature.id = itemSamplesModelInspector.itemId;
				newItemWeightSignature.barcode = itemSamplesModelInspector.itemBarcode;
				newItemWeightSignature.description = itemSamplesModelInspector.ItemDescription;
				newItemWeightSignature.stdDev = pounds(itemSamplesModelInspector.STD);
				newItemWeightSignature.avgWeight = pounds(itemSamplesModelInspector.AverageWeight);
				newItemWeightSignature.validSamplesCount = itemSamplesModelInspector.NumberOfSamples;
				
				if (_weightSignatures == null)
					_weightSignatures = new List<ItemWeightSignatureHeader>();
				// Inserting at index 0 puts the newest item first; assigning the same list back
				// through the setter raises the change notification.
				_weightSignatures.Insert(0, newItemWeightSignature);
				weightSignatures = _weightSignatures;
			}
		}

		private void removeScannedItemFromHistoricalSignatures(ItemWeightSignatureHeader weightSignatureFromHistoricalList)
		{
			ISelectedItemWeightSignatureModelInspector itemSamplesModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();
			
			long? operatorId = SmartResolver.GetInstance<IUserLifecycleManager>().GetOpertorId();
			
			// The entry is removed only when no sample belongs to the current operator; an entry
			// the operator sampled stays in the list.
			if (itemSamplesModelInspector.Samples.Find(sample => sample.samplerId.HasValue && sample.samplerId == operatorId) == null)
			{
				_weightSignatures.Remove(weightSignatureFromHistoricalList);
				weightSignatures = _weightSignatures;
			}
		}

		public override void Clear()
		{
			base.Clear();
			// Assigns backing fields directly, so bound views are not notified by Clear.
			_scannedCart = null;
			_unattachedSampleBarcode = null;
			_chosenItemWeightSignature = null;
			_scannedItemWeightSignature = null;
			_weightSignatures = null;
		}

		protected override void OnSaveState(ISerializer serializer, int flags)
		{
			// The order must match OnRestoreState, which reads the fields back by position.
			serializer.WriteSerializableList(_weightSignatures, flags);
			serializer.WriteSerializable(_scannedItemWeightSignature, flags);
			serializer.WriteSerializable(_chosenItemWeightSignature, flags);
			serializer.WriteString(_unattachedSampleBarcode);
			serializer.WriteSerializable(_scannedCart, flags);
		}

		protected override void OnRestoreState(IDeserializer deserializer)
		{
			_weightSignatures = deserializer.ReadDeserializableList<ItemWeightSignatureHeader>();
			_scannedItemWeightSignature = deserializer.ReadDeserializable<ItemWeightSignatureHeader>();
			_chosenItemWeightSignature = deserializer.ReadDeserializable<ItemWeightSignatureHeader>();
			_unattachedSampleBarcode = deserializer.ReadString();
			_scannedCart = deserializer.ReadDeserializable<Cart>();
		}
	}
}
