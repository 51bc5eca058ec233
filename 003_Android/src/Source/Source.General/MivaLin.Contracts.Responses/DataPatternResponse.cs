using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Responses
{
    public class DataPatternResponse : BaseResponse
    {
        /// <summary>
        /// Data pattern header (pattern,type)
        /// </summary>
        public DataPatternContract dataPatternType { get; set; }
    }
}
