/*
 * Sends one scanned barcode; the get-only barcode can be set only in the constructor.
 */
namespace Shared.MivaLin.Contracts.Requests
{
    public class DataPatternRequest
    {
        /// <summary>
        /// Scanned barcode
        /// </summary>
        public string barcode { get;}

        public DataPatternRequest(string barcode)
        {
            this.barcode = barcode;
        }
    }
}
