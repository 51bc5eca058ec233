/*
 * Returns fixed asset-relative paths to the regular and bold Open Sans font files.
 */
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class FontsProvider : IFontsProvider
    {
        public string GetRegularFontName()
        {
            return "fonts/OpenSans-Regular.ttf";
        }

        public string GetBoldFontName()
        {
            return "fonts/OpenSans-Bold.ttf";
        }
    }
}
