/*
 * Response carrying one UserContract on top of BaseResponse's fields.
 */
using Shared.MivaLin.Contracts.Converters;

namespace Shared.MivaLin.Contracts.Responses
{
    public class UserResponse : BaseResponse
    {
        public UserContract user { get; set; }
    }
}
