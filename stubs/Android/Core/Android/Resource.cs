// Stand-in for the Android platform: the framework resource ids (android.R) the code uses, and Manifest.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Content = 0x01020002;
            public const int Text1 = 0x01020014;
            public const int Text2 = 0x01020015;
            public const int Button1 = 0x01020019;
            public const int Button2 = 0x0102001a;
            public const int Button3 = 0x0102001b;
            public const int Message = 0x0102000b;
            public const int Title = 0x01020016;
            public const int List = 0x0102000a;
            public const int Icon = 0x01020006;
            public const int Home = 0x0102002c;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 0x01090003;
            public const int SimpleListItem2 = 0x01090004;
            public const int SimpleSpinnerItem = 0x01090008;
            public const int SimpleSpinnerDropDownItem = 0x01090009;
            public const int SimpleDropDownItem1Line = 0x0109000a;
            public const int SelectDialogItem = 0x01090011;
        }

        public sealed class Attribute
        {
            public const int ColumnWidth = 0x01010261;
            public const int Gravity = 0x010100af;
            public const int ListDivider = 0x01010214;
            public const int MinHeight = 0x01010140;
            public const int MinWidth = 0x0101013f;
            public const int StateChecked = 0x010100a0;
            public const int StatePressed = 0x010100a7;
            public const int StateEnabled = 0x0101009e;
            public const int StateSelected = 0x010100a1;
            public const int StateFocused = 0x0101009c;
            public const int Text = 0x0101014f;
            public const int TextColor = 0x01010098;
            public const int TextSize = 0x01010095;
        }

        public sealed class Color
        {
            public const int White = 0x0106000b;
            public const int Black = 0x0106000c;
            public const int Transparent = 0x0106000d;
        }

        public sealed class Style
        {
            public const int ThemeHoloLight = 0x0103006e;
            public const int ThemeDeviceDefaultLight = 0x0103012b;
        }

        public sealed class String
        {
            public const int Ok = 0x0104000a;
            public const int Cancel = 0x01040000;
        }
    }

    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string BindJobService = "android.permission.BIND_JOB_SERVICE";
            public const string Camera = "android.permission.CAMERA";
            public const string Internet = "android.permission.INTERNET";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string Bluetooth = "android.permission.BLUETOOTH";
            public const string BluetoothAdmin = "android.permission.BLUETOOTH_ADMIN";
        }
    }
}
