/*
 * Holds one barcode string, supplied when the object is constructed.
 */
namespace com.mivalin.Sampling.core.Contract
{
    public class SmartBoxRequest
    {
        public string barcode { get; set;}
        public SmartBoxRequest(string barcode)
        {
            this.barcode = barcode;
        }
    }
}
