/*
 * Holds the state of a selected past order for binding: its id, the invoice file and image bytes,
 * and two invoice flags. Each setter raises a property change so that bound views refresh. The
 * state can be cleared and can be saved and restored through the serializer.
 */
namespace Shared
{
	public class SelectedHistoricalOrderModelInspector : BaseLifecycleModelInspector, ISelectedHistoricalOrderModelInspector
	{
		private long _orderId;
		private byte[] _invoiceFile;
		private byte[] _invoiceImage;
		private bool _usingRegularInvoice;
		private bool _switchInvoiceEnabled;
		public long OrderId
		{
			get
			{
				return this._orderId;
			}
			set
			{
				this._orderId = value;
				base.RaisePropertyChanged<long>(() => this.OrderId);
			}
		}
		public byte[] InvoiceFile
		{
			get
			{
				return this._invoiceFile;
			}
			set
			{
				this._invoiceFile = value;
				base.RaisePropertyChanged<byte[]>(() => this.InvoiceFile);
			}
		}
		public byte[] InvoiceImage
		{
			get
			{
				return this._invoiceImage;
			}
			set
			{
				this._invoiceImage = value;
				base.RaisePropertyChanged<byte[]>(() => this.InvoiceImage);
			}
		}
		public bool UsingRegularInvoice
		{
			get
			{
				return this._usingRegularInvoice;
			}
			set
			{
				this._usingRegularInvoice = value;
				base.RaisePropertyChanged<bool>(() => this.UsingRegularInvoice);
			}
		}
		public bool SwitchInvoiceEnabled
		{
			get
			{
				return this._switchInvoiceEnabled;
			}
			set
			{
				this._switchInvoiceEnabled = value;
				base.RaisePropertyChanged<bool>(() => this.SwitchInvoiceEnabled);
			}
		}
		/// <summary>
		/// Clears the base state first, then resets the backing fields directly, so no
		/// property-change notifications fire during the reset.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			this._orderId = 0L;
            this._invoiceFile = null;
            this._invoiceImage = null;
			this._usingRegularInvoice = false;
			this._switchInvoiceEnabled = false;
		}
		/// <summary>
		/// The write order is the id, the two flags, then the two byte arrays; OnRestoreState must
		/// read in exactly this order, or each value lands in the wrong field.
		/// </summary>
		protected override void OnSaveState(ISerializer serializer, int flags)
		{
			serializer.WriteLong(this._orderId);
			serializer.WriteBoolean(this._usingRegularInvoice);
			serializer.WriteBoolean(this._switchInvoiceEnabled);
			serializer.WriteByteArray(this._invoiceFile);
			serializer.WriteByteArray(this._invoiceImage);
		}
		/// <summary>
		/// Mirrors the order of OnSaveState. Like Clear, it writes the backing fields and raises no
		/// change notifications.
		/// </summary>
		protected override void OnRestoreState(IDeserializer deserializer)
		{
			this._orderId = deserializer.ReadLong();
			this._usingRegularInvoice = deserializer.ReadBoolean();
			this._switchInvoiceEnabled = deserializer.ReadBoolean();
			this._invoiceFile = deserializer.ReadByteArray();
			this._invoiceImage = deserializer.ReadByteArray();
		}
	}
}
