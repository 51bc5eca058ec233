/*
 * Order response extended with the list of reason contracts it carries.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class OverrideValidationResponse : OrderResponse
    {
        public List<ReasonTypeContract> reasons { get; set; }
    }
}
