/*
 * Intervention result subtype with no fields of its own; serializes as base.
 */
using Shared.MivaLin.Model;

namespace Shared
{
    public class SecurityTagRemovalInterventionResult : AbstractInterventionResult
    {
        public SecurityTagRemovalInterventionResult() { }
    }
}
