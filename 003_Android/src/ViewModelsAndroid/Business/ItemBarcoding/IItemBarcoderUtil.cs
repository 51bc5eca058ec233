/*
 * Contract parsing one barcode string into a dictionary of string keys and string values.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IItemBarcoderUtil
    {
        Dictionary<string, string> parseBarcode(string barcode);
    }
}
