/*
 * Operator-approval result subtype without extra fields; base serialization applies unchanged.
 */
using Shared.MivaLin.Model;

namespace Shared
{
    public class PackageInterventionResult : OperatorApprovalInterventionResult
    {
        public PackageInterventionResult() : base()
        {
        }
    }
}
