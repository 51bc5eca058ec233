/*
 * Admin choices for an order: EnterOrder 0 or EditOrder 1.
 */
namespace Shared.MivaLin.Model.Store
{
    public enum AdminAction
    {
        EnterOrder,
        EditOrder
    }
}
