/*
 * Formats and checks a two-digit month and year typed into an EditText as MM/YY. On each insertion
 * it adds a slash after the month, and once five characters are present it checks the slash
 * position and rejects dates before the current month. Any failure puts a localized error and the
 * alert icon on the field.
 */
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Widget;
using Shared;
using System;

namespace com.mivalin.android.core.Views
{
	public class DateTextWatcher : Java.Lang.Object, Android.Text.ITextWatcher, Android.Text.INoCopySpan
	{
		private EditText Date;
		private Drawable AlertIcon;
		public DateTextWatcher(EditText date, Drawable icon)
		{
			Date = date;
			AlertIcon = icon;
		}

		public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
		{
			String text = s.ToString();
			Boolean valid = true;
			// A before value of zero means characters were only inserted, so deleting text never
			// re-adds the slash.
			if (text.Length == 2 && before == 0)
			{

				if (Int32.Parse(text) < 1 || Int32.Parse(text) > 12)
				{
					valid = false;
				}
				else
				{
					text += "/";
					Date.Text = text;
					Date.SetSelection(text.Length);
				}
			}
			else if (text.Length == 3 && before == 0)
			{
				// When a digit follows the month with no slash, "123" becomes "12/3".
				text = text.Insert(text.Length - 1, "/");
				Date.Text = text;
				Date.SetSelection(text.Length);
			}
			else if (text.Length == 5 && before == 0)
			{
				if (text.IndexOf('/') != 2 || text.LastIndexOf('/') != 2)
				{
					valid = false;
				}
				else
				{
					String yearText = text.Substring(3);
					// Years are compared as two digits: "05/24" fails when the current "yy" is 25.
					int yearShort = Int32.Parse(DateTime.Now.ToString("yy"));
					int year = Int32.Parse(yearText);
					if (year < yearShort)
					{
						valid = false;
					}
					else
					{
						int month = Int32.Parse(DateTime.Now.ToString("MM"));
						// In the current year only the month decides: "03/25" fails if now is May
						// 2025.
						if (year == yearShort && Int32.Parse(text.Substring(0, 2)) < month)
						{
							valid = false;
						}
					}
				}
			}
			if (!valid)
			{
				Date.SetError(LanguageUtils.LocalizedString("Title_50004"), AlertIcon);
			}
		}
		public void AfterTextChanged(IEditable s) { }

		public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after) { }
	}
}
