/*
 * Translates order status between the contract enum and the model enum in both directions, mapping
 * each named status to the value of the same name. The two directions differ only in their
 * fallback for values outside the listed cases. Incoming contract values fall back to Unknown, and
 * outgoing model values fall back to ClientUnknown. Both switches return on every path, so neither
 * throws for an undefined value.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class OrderStatusConverter
    {
        /// <summary>
        /// Every listed contract value, Unknown and ClientUnknown included, maps to the model value
        /// of the same name. A round trip from model to contract and back therefore leaves any
        /// listed status unchanged.
        /// </summary>
        public OrderStatus Convert(OrderStatusContract orderStatusContract)
        {
            switch (orderStatusContract)
            {
                case OrderStatusContract.Active:
                    {
                        return OrderStatus.Active;
                    }
                case OrderStatusContract.Paid:
                    {
                        return OrderStatus.Paid;
                    }
                case OrderStatusContract.Cancelled:
                    {
                        return OrderStatus.Cancelled;
                    }
                case OrderStatusContract.Expired:
                    {
                        return OrderStatus.Expired;
                    }
                case OrderStatusContract.Purged:
                    {
                        return OrderStatus.Purged;
                    }
                case OrderStatusContract.Locked:
                    {
                        return OrderStatus.Locked;
                    }
                case OrderStatusContract.Pending:
                    {
                        return OrderStatus.Pending;
                    }
                case OrderStatusContract.DevNull:
                    {
                        return OrderStatus.DevNull;
                    }
                case OrderStatusContract.Validated:
                    {
                        return OrderStatus.Validated;
                    }
                case OrderStatusContract.Released:
                    {
                        return OrderStatus.Released;
                    }
                case OrderStatusContract.Unknown:
                    {
                        return OrderStatus.Unknown;
                    }
                case OrderStatusContract.ClientUnknown:
                    {
                        return OrderStatus.ClientUnknown;
                    }
                // A contract value that matches no case, for example a number cast to the enum
                // that has no name, becomes Unknown rather than ClientUnknown.
                default:
                    return OrderStatus.Unknown;
            }
        }

        /// <summary>
        /// When a status is added to either enum, it needs a case in both switches; otherwise the
        /// new value silently takes each direction's fallback.
        /// </summary>
        public OrderStatusContract Convert(OrderStatus orderStatus)
        {
            switch (orderStatus)
            {
                case OrderStatus.Active:
                    {
                        return OrderStatusContract.Active;
                    }
                case OrderStatus.Paid:
                    {
                        return OrderStatusContract.Paid;
                    }
                case OrderStatus.Cancelled:
                    {
                        return OrderStatusContract.Cancelled;
                    }
                case OrderStatus.Expired:
                    {
                        return OrderStatusContract.Expired;
                    }
                case OrderStatus.Purged:
                    {
                        return OrderStatusContract.Purged;
                    }
                case OrderStatus.Locked:
                    {
                        return OrderStatusContract.Locked;
                    }
                case OrderStatus.Pending:
                    {
                        return OrderStatusContract.Pending;
                    }
                case OrderStatus.DevNull:
                    {
                        return OrderStatusContract.DevNull;
                    }
                case OrderStatus.Validated:
                    {
                        return OrderStatusContract.Validated;
                    }
                case OrderStatus.Released:
                    {
                        return OrderStatusContract.Released;
                    }
                case OrderStatus.Unknown:
                    {
                        return OrderStatusContract.Unknown;
                    }
                case OrderStatus.ClientUnknown:
                    {
                        return OrderStatusContract.ClientUnknown;
                    }
                // An unlisted model value is sent as ClientUnknown, and reading it back through
                // the first method gives ClientUnknown again. An unlisted contract value read in,
                // by contrast, becomes Unknown.
                default:
                    return OrderStatusContract.ClientUnknown;
            }
        }
    }
}
