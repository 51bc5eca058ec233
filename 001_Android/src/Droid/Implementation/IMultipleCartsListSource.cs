/*
 * Holds the cart rows passed to IMultipleCartListBinder.BindCartsList.
 */
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace com.mivalin.android.core
{
    public interface IMultipleCartsListSource
    {
        List<MultipleCartsRow> Carts { get; set; }
    }
}
