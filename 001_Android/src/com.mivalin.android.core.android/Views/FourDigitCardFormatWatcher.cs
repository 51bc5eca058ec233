/*
 * Formats text typed into an EditText as groups of four digits separated by dashes. It checks
 * whenever the text length is a multiple of five. A trailing dash at that length is removed, and a
 * trailing digit gets a dash inserted before it. Setting CardNo.Text calls OnTextChanged again,
 * but the new length is not a multiple of five, so the second call changes nothing.
 */
using System;
using Android.Text;
using Android.Widget;
using Java.Lang;

namespace com.mivalin.android.core.Views
{
    public class FourDigitCardFormatWatcher : Java.Lang.Object, Android.Text.ITextWatcher, Android.Text.INoCopySpan
    {
        static char dash = '-';

        EditText CardNo;

        public FourDigitCardFormatWatcher(EditText cardNo)
        {
            CardNo = cardNo;
        }

        public void AfterTextChanged(IEditable s) { }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after) { }

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            string textStr = s.ToString();

            // This step handles deletion: backspacing "1234-5" leaves "1234-", so the dash is
            // dropped to give "1234".
            if (textStr.Length > 0 && textStr.Length % 5 == 0)
            {
                char c = textStr[textStr.Length - 1];
                if (dash == c)
                {
                    textStr = textStr.Remove(textStr.Length - 1);
                    CardNo.Text = textStr;
                    CardNo.SetSelection(textStr.Length);
                }
            }

            if (textStr.Length > 0 && textStr.Length % 5 == 0)
            {
                char c = textStr[textStr.Length - 1];
                // A dash is added only while the text has at most three parts; for example,
                // "12345" becomes "1234-5".
                if (Character.IsDigit(c) && TextUtils.Split(textStr, dash.ToString()).Length <= 3)
                {
                    textStr = textStr.Insert(textStr.Length - 1, dash.ToString());
                    CardNo.Text = textStr;
                    CardNo.SetSelection(textStr.Length);
                }
            }
        }
    }
}
