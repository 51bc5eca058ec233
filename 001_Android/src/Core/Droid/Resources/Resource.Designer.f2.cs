#pragma warning disable 1591

namespace com.mivalin.android.core
{
	// The ids aapt would give the strings of values/strings_f2.xml and the change-password messages of strings.xml (admin menu, order page).
	public partial class Resource
	{
		public partial class String
		{
			
			// aapt resource value: 0x7f0ef201
			public static int orders = 2131685889;
			
			// aapt resource value: 0x7f0ef202
			public static int waves = 2131685890;
			
			// aapt resource value: 0x7f0ef203
			public static int adminStoreSelection = 2131685891;
			
			// aapt resource value: 0x7f0ef204
			public static int managerApproval = 2131685892;
			
			// aapt resource value: 0x7f0ef205
			public static int changeServer = 2131685893;
			
			// aapt resource value: 0x7f0ef206
			public static int changePass = 2131685894;
			
			// aapt resource value: 0x7f0ef208
			public static int exitEditMode = 2131685896;
			
			// aapt resource value: 0x7f0ef209
			public static int post = 2131685897;
			
			// aapt resource value: 0x7f0ef20a
			public static int rescan = 2131685898;
			
			// aapt resource value: 0x7f0ef20b
			public static int @override = 2131685899;
			
			// aapt resource value: 0x7f0ef20c
			public static int swapDevice = 2131685900;
			
			// aapt resource value: 0x7f0ef20d
			public static int editOrder = 2131685901;
			
			// aapt resource value: 0x7f0ef20e
			public static int Title_245 = 2131685902;
			
			// aapt resource value: 0x7f0ef20f
			public static int Description_245 = 2131685903;
			
			// aapt resource value: 0x7f0ef210
			public static int Title_246 = 2131685904;
			
			// aapt resource value: 0x7f0ef211
			public static int Description_246 = 2131685905;
			
			// aapt resource value: 0x7f0ef212
			public static int wrongPass = 2131685906;
			
			// aapt resource value: 0x7f0ef213
			public static int passMismatch = 2131685907;
			
			// aapt resource value: 0x7f0ef214
			public static int newPassInvalid = 2131685908;
		}
	}
}
