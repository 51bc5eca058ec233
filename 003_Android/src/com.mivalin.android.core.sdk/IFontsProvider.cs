/*
 * Contract supplying the names of the bold and regular fonts as strings.
 */
namespace com.mivalin.android.core.sdk
{
    public interface IFontsProvider
    {
        string GetBoldFontName();

        string GetRegularFontName();
    }
}
