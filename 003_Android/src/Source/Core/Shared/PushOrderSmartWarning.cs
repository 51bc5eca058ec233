/*
 * Wraps an existing warning and adds the list of reasons that came with it.
 */
using System.Collections.Generic;

using com.mivalin.client.api;


namespace Shared
{
	public class PushOrderSmartWarning : SmartWarning
	{
		public List<ReasonType> Reasons { get; set; }

		public PushOrderSmartWarning(SmartWarning warning, List<ReasonType> reasons)
			: base(warning)
		{
            Reasons = reasons;
		}
	}
}
