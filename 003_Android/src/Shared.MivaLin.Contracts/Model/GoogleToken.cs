/*
 * Holds a single token string in tokenValue, exposed as a settable property.
 */
namespace Shared.MivaLin.Contracts.Model.App
{
    public class GoogleToken
    {
        public string tokenValue { get; set; }
    }
}
