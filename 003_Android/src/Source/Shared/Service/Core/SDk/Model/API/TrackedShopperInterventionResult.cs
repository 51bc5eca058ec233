/*
 * An intervention result that adds nothing to its base except a default constructor.
 */
using Shared.MivaLin.Model;

namespace Shared
{
    public class TrackedShopperInterventionResult : AbstractInterventionResult
    {
        public TrackedShopperInterventionResult() : base()
        {
        }
    }
}
