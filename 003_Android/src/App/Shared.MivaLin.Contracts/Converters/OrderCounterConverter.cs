using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class OrderCounterConverter
    {
        public List<OrderCounter> Convert(List<OrderCounterContract> orderCounterContracts)
        {
            if (orderCounterContracts == null)
                return null;

            var types = new List<OrderCounter>();
            foreach (var type in orderCounterContracts)
            {
                var orderCounter = Convert(type);
                if (orderCounter != null)
                    types.Add(orderCounter);
            }
            return types;
        }

        public OrderCounter Convert(OrderCounterContract orderCounterContract)
        {
            if (orderCounterContract == null)
                return null;

            return new OrderCounter(orderCounterContract.inProcess);
        }
    }
}
