using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.payment.cashier {
    /// <summary>
    ///  Wrapper class for all resources defined in this file.
    /// </summary>
    public partial class Resource {

        public partial class Styleable {

            private Styleable()
            {
            }
        }

        public partial class Xml {

            /// <summary>
            ///  Resource: 0x7F0F0000
            /// </summary>
            public static int provider_paths = 2131689472;

            static Xml()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Xml()
            {
            }
        }
    }
}
