/*
 * Holds the state of one item being sampled: its description, sample count, average weight,
 * standard deviation, sample list, edit mode, item id, barcode and outlier flag. Each setter
 * stores its value and raises a change notification so that bound views refresh. The two weight
 * setters notify their display strings rather than themselves. MarkOutlier derives the outlier
 * flag from the samples, and OnSaveState and OnRestoreState write and read the fields in one fixed
 * order.
 */
namespace com.mivalin.Sampling.core
{
	using Shared;
	using System;
	using System.Collections.Generic;
	using Shared.MivaLin.Views.Converters;
	using com.mivalin.devices.api;

	public class SelectedItemWeightSignatureModelInspector : BaseLifecycleModelInspector, ISelectedItemWeightSignatureModelInspector
	{
		private string _itemDescription;

		public string ItemDescription
		{
			get => _itemDescription;
			set { _itemDescription = value; RaisePropertyChanged(() => ItemDescription); }
		}

		private int _numberOfSamples;

		public int NumberOfSamples
		{
			get => _numberOfSamples;
			set { _numberOfSamples = value; RaisePropertyChanged(() => NumberOfSamples); }
		}

		private double _averageWeight;

		public double AverageWeight
		{
			get => _averageWeight;
			set { _averageWeight = value; RaisePropertyChanged(() => AverageWeightStr); }
		}

		/// <summary>
		/// Shows the localized no-samples text while the count is zero and the formatted average
		/// otherwise; it is refreshed when AverageWeight is set.
		/// </summary>
		public string AverageWeightStr 
			=> (NumberOfSamples == 0 ? LanguageUtils.LocalizedString("samplingItemNoSamples") : UnitOfMeasureUtils.GetDisplayableWeight(AverageWeight) );

		private double _STD;

		public double STD
		{
			get => _STD;
			set { _STD = value; RaisePropertyChanged(() => StdStr); }
		}
		public string StdStr
			=> (NumberOfSamples == 0 ? LanguageUtils.LocalizedString("samplingItemNoSamples") : UnitOfMeasureUtils.GetDisplayableWeight(STD));

		private List<Sample> _samples;

		public List<Sample> Samples
		{
			get => _samples;
			set 
			{
				_samples = value; 
				// Sorts newest first by cUpdateTime: the comparer swaps a and b, and
				// Nullable.Compare ranks null below any value, so samples with no time end up
				// last.
				if (_samples != null) _samples.Sort((a, b) => { return Nullable.Compare(b.cUpdateTime, a.cUpdateTime); });
				RaisePropertyChanged (() => Samples); 
			}
		}

		private bool _isEditMode;

		public bool isEditMode
		{
			get => _isEditMode;
			set { _isEditMode = value; RaisePropertyChanged(() => isEditMode); }
		}

		private string _itemId;

		public string itemId
		{
			get => _itemId;
			set { _itemId = value; RaisePropertyChanged(() => itemId); }
		}

		private SmartBarcode _itemBarcode;

		public SmartBarcode itemBarcode
		{
			get => _itemBarcode;
			set { _itemBarcode = value; RaisePropertyChanged(() => itemBarcode); }
		}

		public bool hasOutliers { get; private set; }

		/// <summary>
		/// Returns true at the first sample that carries the outlier flag. A null list, or a list
		/// with no flagged sample, gives false, and hasOutliers is updated and announced either
		/// way.
		/// </summary>
		public bool MarkOutlier()
		{
			bool foundOutlier = false;
			if (Samples != null)
			{
				foreach (Sample sample in Samples)
				{
					if (sample.outlier)
					{
						foundOutlier = true;
						break;
					}
				}
			}
			else
				hasOutliers = false;

			hasOutliers = foundOutlier;
			RaisePropertyChanged(() => hasOutliers);
			return foundOutlier;
		}

		public override void Clear()
		{
			base.Clear();
			_numberOfSamples = 0;
			_averageWeight = 0;
			_STD = 0;
			_samples = new List<Sample>();
			_samples = null;
			_isEditMode = false;
			hasOutliers = false;
			_itemDescription = null;
		}

		protected override void OnSaveState(ISerializer serializer, int flags)
		{
			// This write order must match the read order in OnRestoreState field for field, or
			// restored values land in the wrong fields.
			serializer.WriteString(_itemDescription);
			serializer.WriteInt(_numberOfSamples);
			serializer.WriteDouble(_averageWeight);
			serializer.WriteDouble(_STD);
			serializer.WriteSerializableList(_samples, flags);
			serializer.WriteBoolean(_isEditMode);
			serializer.WriteString(_itemId);
			serializer.WriteSerializable(_itemBarcode, flags);
			serializer.WriteBoolean(hasOutliers);
		}

		protected override void OnRestoreState(IDeserializer deserializer)
		{
			// Assigns the backing fields directly, so no notifications fire and the samples are
			// not re-sorted.
			_itemDescription = deserializer.ReadString();
			_numberOfSamples = deserializer.ReadInt();
			_averageWeight = deserializer.ReadDouble();
			_STD = deserializer.ReadDouble();
			_samples = deserializer.ReadDeserializableList<Sample>();
			_isEditMode = deserializer.ReadBoolean();
			_itemId = deserializer.ReadString();
			_itemBarcode = deserializer.ReadDeserializable<SmartBarcode>();
			hasOutliers = deserializer.ReadBoolean();
		}
	}
}
