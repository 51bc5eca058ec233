/*
 * Converts currencies between contract and model, either singly or as a list turned into an array
 * of the same length and order. Null input gives null at each level, and a missing code is filled
 * in before the model is built.
 */
using Shared.MivaLin.Contracts.Model.App;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Converters.App
{
	public class CurrencyConverter
	{
		public Currency [] Convert (List<CurrencyContract> contracts) {

			if (contracts == null) {
				return null;
			}

			Currency [] currencies = new Currency[contracts.Count];
			for (int j = 0; j < contracts.Count; j++) {
				CurrencyContract currencyContract = contracts[j];
				// A null element becomes a null entry at the same index rather than being skipped.
				currencies[j] = Convert (currencyContract);
			}

			return currencies;
		}

		public Currency Convert (CurrencyContract contract) {
			if (contract == null) {
				return null;
			}

			if (contract.code == null) {
				// The default is written back into the passed contract, so the caller's object
				// changes too, not only the returned Currency.
				contract.code = "en-US";
			}

			return new Currency (contract.code, contract.symbol, contract.name);
		}

		public CurrencyContract Convert(Currency currency) {
			if (currency == null) {
				return null;
			}
            return new CurrencyContract(currency.code, currency.symbol, currency.name);
		}
	}
}
