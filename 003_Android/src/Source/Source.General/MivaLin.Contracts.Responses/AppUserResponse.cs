/*
 * Response contract carrying one AppUserContract on top of the BaseResponse fields, marked
 * obsolete in favour of the V4 call.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Responses
{
    [Obsolete("Should call V4 since release 3.12")]
    public class AppUserResponse : BaseResponse
    {
        public AppUserContract appUser { get; set; }
    }
}
