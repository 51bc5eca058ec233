/*
 * Model state of the multiple-carts screen: the cart rows, whether there are any carts, and a
 * full-row flag.
 */
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared
{
    public interface IMultipleCartsModelInspector
    {
        List<MultipleCartsRow> Carts { get; set; }

        bool HasCarts { get; set; }

        bool IsFullRow { get; set; }
    }
}
