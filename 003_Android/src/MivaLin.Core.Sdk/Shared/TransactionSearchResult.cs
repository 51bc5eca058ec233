/*
 * A plain result record for a transaction search, whose validation reason is localized when it is
 * read.
 */
namespace Shared
{
	public class TransactionSearchResult
	{
		private string _reason;

		public long id { get; set; }
		public long totalItems { get; set; }
		public double totalPrice { get; set; }
		public double weightGap { get; set; }

		public string validationReason { 
			get {
				// A null or empty stored reason reads back as the fixed text "Unknown" without
				// localization. Any other value is passed through LanguageUtils.LocalizedString.
				if (string.IsNullOrEmpty (_reason)) {
					return "Unknown";
				} else {
					return getFormattedReason (_reason);
				}
			}
			set {
				_reason = value;
			}
		}

		private string getFormattedReason(string reason)
		{
			return LanguageUtils.LocalizedString (reason);
		}
	}
}
