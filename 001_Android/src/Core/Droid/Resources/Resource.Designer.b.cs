// The ids aapt would give the strings of values/strings_b.xml (group B: carts, basket, offline scanning).
namespace com.mivalin.android.core
{
	public partial class Resource
	{
		public partial class String
		{
			// aapt resource value: 0x7f0e0b01
			public static int Title_120 = 2131626753;
			// aapt resource value: 0x7f0e0b02
			public static int Description_120 = 2131626754;
			// aapt resource value: 0x7f0e0b03
			public static int giftCardInstructionsTitle = 2131626755;
			// aapt resource value: 0x7f0e0b04
			public static int totalItems = 2131626756;
			// aapt resource value: 0x7f0e0b05
			public static int Title_240 = 2131626757;
			// aapt resource value: 0x7f0e0b06
			public static int Description_240 = 2131626758;
			// aapt resource value: 0x7f0e0b07
			public static int scan_multiple_view_code = 2131626759;
			// aapt resource value: 0x7f0e0b09
			public static int Title_704 = 2131626761;
			// aapt resource value: 0x7f0e0b0a
			public static int Description_704 = 2131626762;
		}
	}
}
