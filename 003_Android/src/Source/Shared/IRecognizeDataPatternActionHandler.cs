/*
 * Recognizes the DataPatternType of barcode data and passes it to a callback.
 */
using System;

namespace Shared
{
    public interface IRecognizeDataPatternActionHandler : IActionHandlerBase
    {
        void initialize(string barcodeData, Action<DataPatternType> completionHandler);
    }
}
