#pragma warning disable 1591

namespace com.mivalin.android.core
{
	// The ids aapt would give the strings of values/strings_g.xml (sampling: the samples screen's menu and add button).
	public partial class Resource
	{
		public partial class String
		{
			
			// aapt resource value: 0x7f0e6701
			public static int dotsMenuEditList = 2131650305;
			
			// aapt resource value: 0x7f0e6702
			public static int samplingChosenItemManualAddButton = 2131650306;
		}
	}
}
