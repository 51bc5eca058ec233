/*
 * Pairs a header component type with two optional callbacks: one that receives the
 * SmartScalableTextView to bind and one to run on click. Both default to null, and the get-only
 * properties fix all three values after construction.
 */
using System;

using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared;
using Shared.MivaLin.Views;

namespace com.mivalin.android.core.sdk
{
    public class HeaderComponent
    {
        public HeaderComponentType type { get; }
        public Action<SmartScalableTextView> bindAction { get; }
        public Action clickAction { get; }

        public HeaderComponent(HeaderComponentType type, Action<SmartScalableTextView> bindAction = null, Action clickAction = null)
        {
            this.type = type;
            this.bindAction = bindAction;
            this.clickAction = clickAction;
        }
    }
}
