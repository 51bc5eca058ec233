/*
 * Text widget that has a Key string and a hook called when the language changes.
 */
namespace com.mivalin.android.core.sdk
{
	public interface ITextWidget
	{
		string Key { get; set; }
		void onLanguageChange();
	}
}
