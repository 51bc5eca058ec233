/*
 * Service agent taking barcode data as a string; its callback receives a DataPatternType.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IRecognizeDataPatternServiceAgent : IServiceAgentBase
    {
        void initialize(string barcodeData, Action<DataPatternType> callback);
    }
}
