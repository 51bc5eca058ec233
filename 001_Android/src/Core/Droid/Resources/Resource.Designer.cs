#pragma warning disable 1591

namespace com.mivalin.android.core
{
    /// <summary>
    ///  Resource File
    /// </summary>
	public partial class Resource
	{
		public partial class Styleable
		{
			private Styleable()
			{
			}
		}
		
		public class Xml
		{
			// aapt resource value: 0x7f100000
			public static int provider_paths = 2131755008;
			
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml()
			{
			}
		}		
	}
}
#pragma warning restore 1591
