/*
 * Intervention result subtype with no fields of its own; serializes as base.
 */
namespace Shared
{
    public class ItemExpiredInterventionResult : AbstractInterventionResult
    {
        public ItemExpiredInterventionResult()
        {
        }
    }
}
