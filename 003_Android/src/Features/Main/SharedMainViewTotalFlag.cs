/*
 * Answers the main view's totals title-type query with the Currency header type every time.
 */
using Shared.MivaLin.Views.Header;

namespace Shared.MivaLin.Views
{
    public class MainViewTotalsFlag : IMainViewTotalsFlag
    {
        public HeaderViewTitleType getTitleType()
        {
            return HeaderViewTitleType.Currency;
        }
    }
}
