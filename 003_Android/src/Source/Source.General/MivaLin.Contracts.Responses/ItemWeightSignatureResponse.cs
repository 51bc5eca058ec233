/*
 * Closes the generic base over ItemWeightSignatureHeaderContract, adding no members.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Responses
{
    public class ItemWeightSignatureResponse : ItemWeightSignatureResponseBase<ItemWeightSignatureHeaderContract>
    {
    }
}
