using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Responses
{
    public class ItemWeightSignatureSamplesResponse : BaseResponse
    {
        /// <summary>
        /// Item weight signature samples header (itemId,maximalWeight,maximalWeightFluctuationPercentage,samples)        
        /// </summary>
        public SampleItemWeightSignatureContract itemWeightSignatureSampleType { get; set; }
    }
}
