/*
 * Holds one order's id, item count, total price and weight gap, and stores a reason key that is
 * kept raw on set and passed through LanguageUtils.LocalizedString on every read.
 */
using System;

namespace Shared
{
	public class OrderSearchResult
	{
		private String _reason;
		
		public long id { get; set; }

		public long totalItems { get; set; }

		public double totalPrice { get; set; }

		public double weightGap { get; set; }

		public String validationReason { 
			set 
			{
				this._reason = value;
			}
			
			get 
			{ 
				// A null or empty key returns the literal "Unknown" without going through
				// localization.
				if (string.IsNullOrEmpty(_reason))
				{
					return "Unknown";
				}
				
				return getFormattedReason(_reason);
			}
			
		}

		public OrderSearchResult ()
		{
		}
		
		String getFormattedReason(String reason)
		{
			return LanguageUtils.LocalizedString(reason);
		}
	}
}
