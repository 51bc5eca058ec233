/*
 * Translates a DataPatternContract value into the matching DataPatternType.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class DataPatternConverter
    {
        public DataPatternType convert(DataPatternContract dataPattern)
        {
            // Cart is the starting value, so ClientUnknown and any value not named in the switch
            // both come out as Cart. For example, an unlisted enum value returns Cart rather than
            // throwing.
            DataPatternType dataPatternType = DataPatternType.Cart;
            switch (dataPattern)
            {
                case DataPatternContract.Cart:
                    dataPatternType = DataPatternType.Cart;
                    break;
                case DataPatternContract.Item:
                    dataPatternType = DataPatternType.Item;
                    break;
                case DataPatternContract.Order:
                    dataPatternType = DataPatternType.Order;
                    break;
                case DataPatternContract.Wave:
                    dataPatternType = DataPatternType.Wave;
                    break;
                case DataPatternContract.ClientUnknown:
                    dataPatternType = DataPatternType.Cart;
                    break;
                // Manager_Approval is the one case whose name is spelled differently in the two
                // enums.
                case DataPatternContract.Manager_Approval:
                    dataPatternType = DataPatternType.ManagerApproval;
                    break;
            }

            return dataPatternType;
        }
    }
}
