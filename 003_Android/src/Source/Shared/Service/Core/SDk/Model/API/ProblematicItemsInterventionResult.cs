/*
 * Intervention result subtype with no fields of its own; serializes as base.
 */
namespace Shared
{
    public class ProblematicItemsInterventionResult : AbstractInterventionResult
    {
        public ProblematicItemsInterventionResult() { }
    }
}
