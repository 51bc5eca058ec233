/*
 * Lists the barcode symbologies exchanged in JSON contracts, numbered from Code128 at 0 to Pdf417
 * at 11, with ClientUnknown at 12.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum BarcodeTypeContract
    {
        Code128,
        DataMatrix,
        DataBar14,
        DataBarExpanded,
        DataBarLimited,
        EAN13,
        EAN8,
        ITF,
        QR,
        UPCA,
        UPCE,
        Pdf417,
        ClientUnknown  // Default
    }
}
