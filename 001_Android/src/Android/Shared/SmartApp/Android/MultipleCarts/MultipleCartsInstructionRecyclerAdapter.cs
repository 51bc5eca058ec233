/*
 * RecyclerView adapter that shows cart rows and routes each row's remove tap to a delegate.
 * Replacing Carts redraws the whole list. A remove looks up the current order id, passes it with
 * the cart id to the delegate, and redraws again when the delegate calls back.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Model;

namespace com.mivalin.android.core
{
    public class MultipleCartsInstructionRecyclerAdapter : RecyclerView.Adapter, IMultipleCartsListSource
    {
        public IRemoveCart removeCartDelegate;

        private List<MultipleCartsRow> _carts = new List<MultipleCartsRow>();

        public MultipleCartsInstructionRecyclerAdapter(IRemoveCart removeCartDelegate)
        {
            this.removeCartDelegate = removeCartDelegate;
        }

        public List<MultipleCartsRow> Carts
        {
            get => _carts; set
            {
                _carts = value;
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// A null Carts list counts as empty instead of throwing.
        /// </summary>
        public override int ItemCount => Carts?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as MultipleCartsRowHolder;
            var row = Carts[position];
            viewHolder.populateViews(row, position);
            if (viewHolder != null)
            {
                // The row captured here is the one bound at this position. Its string cartId is
                // converted to long, so a non-numeric id throws FormatException when tapped.
                viewHolder.removeBtnClickableArea.SetOnClickListener(new OnClickListener(() => removeCart(Convert.ToInt64(row.cartId))));
            }
        }
        void removeCart(long cartId)
        {
            var orderId = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder().id;
            // The adapter never edits Carts itself; the callback only redraws from whatever the
            // list holds by then.
            removeCartDelegate.removeCart(Convert.ToInt64(cartId), orderId, () =>
            {
                NotifyDataSetChanged();
            });
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View rowView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.multiple_carts_instruction_row, parent, false);
            return new MultipleCartsRowHolder(rowView);
        }
    }
}
