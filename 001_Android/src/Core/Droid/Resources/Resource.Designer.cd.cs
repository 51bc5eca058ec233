#pragma warning disable 1591

namespace com.mivalin.android.core
{
	// The ids aapt would give the strings of values/strings_cd.xml (failed validation with guessed items).
	public partial class Resource
	{
		public partial class String
		{
			
			// aapt resource value: 0x7f0ecd01
			public static int ewpsAndGuessText1 = 2131676417;
			
			// aapt resource value: 0x7f0ecd02
			public static int ewpsAndGuessText2 = 2131676418;
			
			// aapt resource value: 0x7f0ecd03
			public static int guessedItemAlreadyScanned = 2131676419;
		}
	}
}
