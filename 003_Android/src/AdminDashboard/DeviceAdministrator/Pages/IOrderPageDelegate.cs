/*
 * Refreshes an order page and takes a completion action.
 */
using System;

namespace Shared
{
    public interface IOrderPageDelegate
    {
        void refresh(Action completion);
    }
}
