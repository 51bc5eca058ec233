/*
 * Chooses which HeaderViewTitleType the Ewps view's totals header uses.
 */
using Shared.MivaLin.Views.Header;

namespace Shared.MivaLin.Views
{
    public interface IEwpsViewTotalsFlag
    {
        HeaderViewTitleType getTitleType();
    }
}
