/*
 * RecyclerView for the carts list that configures itself in Initilize. It sets up a two-column
 * grid with per-item span from a resolved inspector, and a fresh instruction adapter. It then
 * hands that adapter to the binder's carts-list binding and itself to bindDidScanCart. HasCarts
 * widens the view to fill its parent, or narrows it to a fixed width.
 */
using System;
using System.Text;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    public class MultipleCartsRecyclerView : RecyclerView, IMultipleCartListSize
    {


        public MultipleCartsRecyclerView(Context context) : base(context)
        {
        }

        public MultipleCartsRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public MultipleCartsRecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected MultipleCartsRecyclerView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void Initilize(IMultipleCartListBinder binder, IRemoveCart removeCartDelegate = null)
        {
            // The grid is created with one span and then set to 2, matching the span sizes 1 and 2
            // that MultipleCartsSpanSizeLookup returns.
            GridLayoutManager glm = new GridLayoutManager(Context, 1);
            var instructionLines = SmartResolver.GetInstance<IMultipleCartsModelInspector>();
            glm.SetSpanSizeLookup(new MultipleCartsSpanSizeLookup(instructionLines));
            glm.SpanCount = 2;
            SetLayoutManager(glm);
            var adapter = new MultipleCartsInstructionRecyclerAdapter(removeCartDelegate);
            SetAdapter(adapter);
            binder.BindCartsList(adapter);
            binder.bindDidScanCart(this);
        }

        private bool hasCarts;

        public bool HasCarts
        {
            get => hasCarts;
            set
            {
                hasCarts = value;
                // LayoutParameters must already be non-null when this runs. The 175 fallback width
                // is converted from dp to pixels.
                this.LayoutParameters.Width = (value)
                        ? ViewGroup.LayoutParams.MatchParent
                        : DpiToPixelConverter.Convert(175);
            }
        }
    }
}
