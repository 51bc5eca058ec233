/*
 * Reports SamplingItemScanViewModel as the type to resolve for the sampling scan view model.
 */
using Shared;
using System;

namespace com.mivalin.Sampling.core
{
    public class ScanViewModelType : ISamplingGetScanViewModelType
    {
        public Type getType() => typeof(SamplingItemScanViewModel);
    }
}
