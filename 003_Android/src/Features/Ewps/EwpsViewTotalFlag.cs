/*
 * Supplies the Currency header title type for the Ewps totals view, unconditionally.
 */
using Shared.MivaLin.Views.Header;

namespace Shared.MivaLin.Views
{
    public class EwpsViewTotalFlag : IEwpsViewTotalsFlag
    {
        public HeaderViewTitleType getTitleType()
        {
            return HeaderViewTitleType.Currency;
        }
    }
}
