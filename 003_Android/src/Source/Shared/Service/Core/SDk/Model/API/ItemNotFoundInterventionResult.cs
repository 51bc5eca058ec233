/*
 * Intervention result subtype with no fields of its own; serializes as base.
 */
namespace Shared
{
    public class ItemNotFoundInterventionResult : AbstractInterventionResult
    {
        public ItemNotFoundInterventionResult() { }
    }
}
