/*
 * Removes a cart, given by id, from an order and takes a completion handler.
 */
using System;

namespace Shared
{
    public interface IRemoveCart
    {
        void removeCart(long cartId, long orderId, Action completionHandler);
    }
}
