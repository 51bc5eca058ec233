/*
 * Maps admin actions between the contract and model enums; Edit pairs with EditOrder, and View
 * pairs with EnterOrder.
 */
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model.Store;

namespace Shared.MivaLin.Contracts.Converters
{
    public class AdminActionConverter
    {
        public AdminAction Convert(AdminActionContract? adminActionContract)
        {
            // A null contract, or one matching neither case, falls through to EditOrder.
            if (adminActionContract.HasValue)
            {
                switch (adminActionContract)
                {
                    case AdminActionContract.Edit: return AdminAction.EditOrder;
                    case AdminActionContract.View: return AdminAction.EnterOrder;
                }
            }

            return AdminAction.EditOrder;
        }

        public AdminActionContract Convert(AdminAction adminAction)
        {
            switch (adminAction)
            {
                case AdminAction.EnterOrder: return AdminActionContract.View;
                case AdminAction.EditOrder:
                // Every model value other than EnterOrder, including unnamed ones, becomes Edit.
                default: return AdminActionContract.Edit;
            }
        }
    }
}
