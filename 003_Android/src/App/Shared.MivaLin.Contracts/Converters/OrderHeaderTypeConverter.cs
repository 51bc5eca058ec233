/*
 * Maps order header type contracts into OrderHeaderType models, handing the status field to an
 * OrderStatusConverter and copying price, counts and validation flags as they are. The list
 * overload applies the single-item overload to each entry and leaves out null results.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class OrderHeaderTypeConverter
    {
        /// <summary>
        /// Created once in the constructor and reused for every header this instance converts.
        /// </summary>
        private OrderStatusConverter orderStatusConverter;

        public OrderHeaderTypeConverter()
        {
            orderStatusConverter = new OrderStatusConverter();
        }

        public List<OrderHeaderType> Convert(List<OrderHeaderTypeContract> headerTypeContracts)
        {
            if (headerTypeContracts == null)
                return null;

            var types = new List<OrderHeaderType>();
            foreach (var type in headerTypeContracts)
            {
                var orderHeaderType = Convert(type);
                if (orderHeaderType != null)
                    types.Add(orderHeaderType);
            }
            return types;
        }

        public OrderHeaderType Convert(OrderHeaderTypeContract headerTypeContract)
        {
            // A null contract yields null, which the list overload then leaves out.
            if (headerTypeContract == null)
                return null;

            return new OrderHeaderType(headerTypeContract.id, orderStatusConverter.Convert(headerTypeContract.status), headerTypeContract.totalPrice, headerTypeContract.totalItems,
                headerTypeContract.isActive, headerTypeContract.validationAttempts, headerTypeContract.hasInterventions, headerTypeContract.lastValidationSuccessful);
        }
    }
}
