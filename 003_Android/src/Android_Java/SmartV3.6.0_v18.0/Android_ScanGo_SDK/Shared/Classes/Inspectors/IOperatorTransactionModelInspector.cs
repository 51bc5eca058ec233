/*
 * Operator transaction model inspector that adds nothing to ITransactionModelInspectorBase.
 */
namespace Shared
{
    public interface IOperatorTransactionModelInspector : ITransactionModelInspectorBase
    {
    }
}
