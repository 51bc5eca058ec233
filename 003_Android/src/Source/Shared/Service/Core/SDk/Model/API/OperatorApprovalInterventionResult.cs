/*
 * Adds no fields; the package and age-restriction results derive from it.
 */
using Shared.MivaLin.Model;

namespace Shared
{
    public class OperatorApprovalInterventionResult : AbstractInterventionResult
    {
        public OperatorApprovalInterventionResult() { }
    }
}
