/*
 * Copies a deposit's barcode, description and price between the contract and model types,
 * returning null for null input in either direction.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class DepositConverter
    {
        public Deposit Convert(DepositContract depositContract)
        {
            if (depositContract == null)
            {
                return null;
            }
            // Values are passed by position, so both constructors must keep the order barcode,
            // description, price.
            return new Deposit(depositContract.barcode,
                depositContract.description,depositContract.price
                );
        }

        public DepositContract Convert(Deposit deposit)
        {
            if (deposit == null)
            {
                return null;
            }
            return new DepositContract(deposit.barcode,
                                       deposit.description,deposit.price
            );
        }
    }
}
