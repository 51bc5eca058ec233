/*
 * Holds a currency's code, symbol and name, set through the three-argument constructor or later
 * through the public setters.
 */
namespace Shared.MivaLin.Contracts.Model.App
{
    public class CurrencyContract
    {
        public string code { get; set; }

        public string symbol { get; set; }

        public string name { get; set; }

        public CurrencyContract(string code, string symbol, string name)
        {
            this.code = code;
            this.symbol = symbol;
            this.name = name;
        }
    }
}
