/*
 * Converts order counter contracts into OrderCounter models; the list overload passes each entry
 * to the single overload and keeps only non-null results.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class OrderCounterConverter
    {
        public List<OrderCounter> Convert(List<OrderCounterContract> orderCounterContracts)
        {
            // A null input gives null, while an empty input gives an empty list.
            if (orderCounterContracts == null)
                return null;

            var orderCounters = new List<OrderCounter>();
            foreach (var orderCounterContract in orderCounterContracts)
            {
                var orderCounter = Convert(orderCounterContract);
                if (orderCounter != null)
                    orderCounters.Add(orderCounter);
            }
            return orderCounters;
        }

        public OrderCounter Convert(OrderCounterContract orderCounterContract)
        {
            if (orderCounterContract == null)
                return null;

            // Only the inProcess value is copied into the model; no other contract field is read.
            return new OrderCounter(orderCounterContract.inProcess);
        }
    }
}
