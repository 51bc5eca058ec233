/*
 * Chooses which HeaderViewTitleType the main view's totals header uses.
 */
using Shared.MivaLin.Views.Header;

namespace Shared.MivaLin.Views
{
    public interface IMainViewTotalsFlag
    {
        HeaderViewTitleType getTitleType();
    }
}
