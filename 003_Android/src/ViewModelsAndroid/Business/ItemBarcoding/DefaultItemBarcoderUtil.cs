/*
 * A fallback barcode helper that treats no barcode as weighted and returns null instead of parsed
 * fields.
 */
using System.Collections.Generic;

namespace Shared
{
    public class DefaultItemBarcoderUtil : IItemBarcoderUtil
    {
        public bool isWeightedItem(string barcode)
        {
            return false;
        }

        public Dictionary<string, string> parseBarcode(string barcode)
        {
            return null;
        }
    }
}
