/*
 * A floating 50 dp button that opens the manual barcode entry view when tapped. Initialize first
 * builds the button's own layout. It then creates a ManualBarcodeView from the given callbacks and
 * registers that view as the click listener, so the tap is handled there rather than in this
 * class. Remove detaches the button from whatever ViewGroup holds it.
 */
using System;
using System.Runtime;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using com.mivalin.android.core.sdk.tools;
using Java.Lang;
using Shared;
using Shared.MivaLin.Views.Converters;
using com.mivalin.devices.api;
using Console = System.Console;
using Math = System.Math;
using ViewCompat = Android.Support.V4.View.ViewCompat;

namespace com.mivalin.android.core.sdk.controls.manualBarcode
{
    public class ManualBarcodeButton : LinearLayout, IManualBarcodeButton
    {
        /// <summary>
        /// Takes its context from the current top activity; initailizeLayout later casts that
        /// context to Activity to reach its LayoutInflater.
        /// </summary>
        public ManualBarcodeButton() : base(SmartResolver.GetInstance<ITopActivity>().getTopActivity())
        { }

        public ManualBarcodeButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ManualBarcodeButton(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void Initialize(Action onShow, Action<bool> onDismiss,
                            Action<SmartBarcode> onConfirm, DepartmentItemAction departmentItemActions)
        {
            initailizeLayout();

            ManualBarcodeView manualBarcodeView = new ManualBarcodeView(Context, onShow, onDismiss, onConfirm, departmentItemActions);
            SetOnClickListener(manualBarcodeView);
        }

        private void initailizeLayout()
        {
            var diameter = DpiToPixelConverter.Convert(50);

            // These are RelativeLayout parameters, so the bottom-left placement applies only under
            // a RelativeLayout parent. Width and height both come from
            // DpiToPixelConverter.Convert(50), while the 25 margins are raw pixels.
            RelativeLayout.LayoutParams layoutParameters = new RelativeLayout.LayoutParams(diameter, diameter);
            layoutParameters.AddRule(LayoutRules.AlignParentBottom);
            layoutParameters.AddRule(LayoutRules.AlignParentLeft);
            layoutParameters.SetMargins(25, 0, 0, 25);

            LinearLayout buttonView = (LinearLayout)((Activity)Context).LayoutInflater.Inflate(Resource.Layout.ManualBarcodeButton, null);
            buttonView.SetBackgroundResource(Resource.Drawable.manual_barcode_background);

            AddView(buttonView);
            // Lifts the button a further 25 pixels above its laid-out position, on top of the 25
            // bottom margin.
            TranslationY = -25;
            LayoutParameters = layoutParameters;
        }

        public void Remove()
        {
            // Does nothing when the button has no ViewGroup parent.
            if (Parent is ViewGroup rootView)
            {
                rootView.RemoveView(this);
            }
        }
    }

}
