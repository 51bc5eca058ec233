#pragma warning disable 1591

namespace com.mivalin.android.core
{
	// The ids aapt would give the strings of values/strings_ae.xml (shopper menu, EULA, new order, update, Wi-Fi).
	public partial class Resource
	{
		public partial class String
		{
			
			// aapt resource value: 0x7f0eae01
			public static int manageCarts = 2131668481;
			
			// aapt resource value: 0x7f0eae02
			public static int manageBaskets = 2131668482;
			
			// aapt resource value: 0x7f0eae03
			public static int scanCart = 2131668483;
			
			// aapt resource value: 0x7f0eae04
			public static int scanBasket = 2131668484;
			
			// aapt resource value: 0x7f0eae05
			public static int resetOrder = 2131668485;
			
			// aapt resource value: 0x7f0eae06
			public static int startNewOrderText = 2131668486;
			
			// aapt resource value: 0x7f0eae07
			public static int myOrders = 2131668487;
			
			// aapt resource value: 0x7f0eae08
			public static int feedback = 2131668488;
			
			// aapt resource value: 0x7f0eae09
			public static int termsAndConditions = 2131668489;
			
			// aapt resource value: 0x7f0eae0a
			public static int switchToOffline = 2131668490;
			
			// aapt resource value: 0x7f0eae0b
			public static int switchToOnline = 2131668491;
			
			// aapt resource value: 0x7f0eae0c
			public static int retailerDeepLink = 2131668492;
			
			// aapt resource value: 0x7f0eae0d
			public static int menuHandsFreeMode = 2131668493;
			
			// aapt resource value: 0x7f0eae0e
			public static int language = 2131668494;
			
			// aapt resource value: 0x7f0eae0f
			public static int currency = 2131668495;
			
			// aapt resource value: 0x7f0eae10
			public static int baseLangEula = 2131668496;
			
			// aapt resource value: 0x7f0eae11
			public static int baseLangApprove = 2131668497;
			
			// aapt resource value: 0x7f0eae12
			public static int baseLangClose = 2131668498;
			
			// aapt resource value: 0x7f0eae13
			public static int Title_230 = 2131668499;
			
			// aapt resource value: 0x7f0eae14
			public static int Description_230 = 2131668500;
			
			// aapt resource value: 0x7f0eae15
			public static int Title_403 = 2131668501;
			
			// aapt resource value: 0x7f0eae16
			public static int Description_403 = 2131668502;
			
			// aapt resource value: 0x7f0eae17
			public static int Title_702 = 2131668503;
			
			// aapt resource value: 0x7f0eae18
			public static int Description_702 = 2131668504;
		}
	}
}
