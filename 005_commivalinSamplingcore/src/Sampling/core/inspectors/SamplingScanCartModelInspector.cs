/*
 * Holds the bindable state of the cart weighing screen: cart id, the cart's current weight, the
 * scanned wave weight, and flags for whether a wave was scanned and a cart type chosen. Each
 * setter raises a change notification, and the weight setters notify the formatted string property
 * that displays them. SetCart loads a cart into these fields, while Clear resets the fields by
 * direct assignment without notifying. Saved state writes the five fields in one fixed order, and
 * restoring reads them back in the same order.
 */
using System;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.Sampling.core
{
	public class SamplingScanCartModelInspector : BaseLifecycleModelInspector, ISamplingScanCartModelInspector
	{
		private string _cartId;
		public string cartId
		{
			get
			{
				return _cartId;
			}

			set
			{
				_cartId = value;
				RaisePropertyChanged(() => cartId);
			}
		}

		private double _currentCartWeight;
		public double currentCartWeight
		{
			get
			{
				return _currentCartWeight;
			}

			set
			{
				_currentCartWeight = value;
				// Notifies the formatted currentCartWeightStr rather than the raw value, since the
				// string is what shows the weight.
				RaisePropertyChanged(() => currentCartWeightStr);
			}
		}

		public string currentCartWeightStr
		{
			get
			{
				return UnitOfMeasureUtils.GetDisplayableWeight(currentCartWeight, default(UnitOfMeasure));
			}
		}
		
		private double _scannedWaveWeight;
		public double scannedWaveWeight
		{
			get
			{
				return _scannedWaveWeight;
			}

			set
			{
				_scannedWaveWeight = value;
				// Example: 1.5 sets didScanWave to true, while 0.0 or any negative value sets it
				// to false.
				didScanWave = value.CompareTo(0.0) > 0;
				
				RaisePropertyChanged(() => scannedWaveWeightStr);
			}
		}

		public string scannedWaveWeightStr
		{
			get
			{
				return UnitOfMeasureUtils.GetDisplayableWeight(scannedWaveWeight, default(UnitOfMeasure));
			}
		}
		
		private bool _didScanWave;
		public bool didScanWave
		{
			get
			{
				return _didScanWave;
			}

			set
			{
				_didScanWave = value;
				RaisePropertyChanged(() => didScanWave);
			}
		}

		private bool _didChooseCartType;
		public bool didChooseCartType
		{
			get
			{
				return _didChooseCartType;
			}

			set
			{
				_didChooseCartType = value;
				RaisePropertyChanged(() => didChooseCartType);
			}
		}

		public void SetCart(Cart cart)
		{
			// A null cart leaves all current values as they were.
			if(cart == null)
				return;                       
			
			// A cart with an id shows that id as text, for example 42 becomes "42"; otherwise the
			// cart's barcode is used.
			cartId = cart.id != null ? cart.id.ToString() : cart.barcode;
			currentCartWeight = cart.weight;

			// A freshly loaded cart starts with no wave scanned, which sets didScanWave through
			// its notifying setter.
			didScanWave = false;
			
			var cartTypeConfiguration = SmartResolver.GetInstance<ICartTypesConfiguration>();
			// The type counts as chosen when the cart already has one or when exactly one cart
			// type is supported, leaving nothing to pick.
			didChooseCartType = cart.type != null || cartTypeConfiguration.SupportedCartTypes.Count == 1;  
		}

		public override void Clear()
		{
			base.Clear();
			// Backing fields are reset directly, so no change notifications are raised here.
			_currentCartWeight = 0.0;
			_scannedWaveWeight = 0.0;
			_didScanWave = false;
			_didChooseCartType = false;
		}

		protected override void OnSaveState(ISerializer serializer, int flags)
		{
			// The write order must match OnRestoreState exactly, because values are read back by
			// position.
			serializer.WriteString(_cartId);
			serializer.WriteDouble(_currentCartWeight);
			serializer.WriteDouble(_scannedWaveWeight);
			serializer.WriteBoolean(_didScanWave);
			serializer.WriteBoolean(_didChooseCartType);
		}

		protected override void OnRestoreState(IDeserializer deserializer)
		{
			_cartId = deserializer.ReadString();
			_currentCartWeight = deserializer.ReadDouble();
			_scannedWaveWeight = deserializer.ReadDouble();
			_didScanWave = deserializer.ReadBoolean();
			_didChooseCartType = deserializer.ReadBoolean();
		}
	}
}
